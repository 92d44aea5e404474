using UnityEngine;

public class gemRotate : MonoBehaviour {

	float angle;
	float speed = 1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns one degree per frame, so a full turn takes 360 frames whatever the frame time.
		angle = (angle + speed)%360;
		transform.localRotation = Quaternion.Euler(new Vector3(0,angle,0));
	}
}

using UnityEngine;

public class gemHover : MonoBehaviour {

	float startY;
	float hover = 0.1f;
	float speed = 2f;

	// Use this for initialization
	void Start () {
		startY = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = transform.position;
		// Bobs 0.1 above and below the starting height, with one cycle about every 3.14 seconds.
		pos = new Vector3 (pos.x, startY + (Mathf.Sin (Time.time * speed)) * hover, pos.z);
		transform.position = pos;
	}
}

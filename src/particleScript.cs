using UnityEngine;

public class particleScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The effect removes itself one second after it spawns.
		Destroy (this.gameObject, 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

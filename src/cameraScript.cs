/*
 * Moves the camera with its target along x and z only, shifting each LateUpdate by the target's
 * movement since the last frame; the default target is the object named "Sphere".
 */
using UnityEngine;

public class cameraScript : MonoBehaviour {

	public Transform target;
	Vector3 oldPosition;

	void Start () {
		setup ();
	}

	public void setup() {
		if (target == null) {
			target = GameObject.Find ("Sphere").transform;
		}

		oldPosition = target.position;
	}

	void Update () {

	}

	void LateUpdate () {
		if (target != null) {
			Vector3 targetPosition = target.position;
			Vector3 deltaMove = oldPosition - targetPosition;
			deltaMove.y = 0;
			transform.position = transform.position - deltaMove;
			oldPosition = targetPosition;
		}
	}
}

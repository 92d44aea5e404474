/*
 * Sends a click on this object to the GC-tagged gameScript, passing the object's name.
 */
using UnityEngine;

public class ButtonClicked : MonoBehaviour {

	void OnClick()
	{
		GameObject.FindGameObjectWithTag ("GC").GetComponent<gameScript> ().UserButtonClick (gameObject.name);
	}
}

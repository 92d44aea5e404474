/*
 * Shows a random background sprite on bg when the scene starts.
 */
using UnityEngine;

public class ChangeBG : MonoBehaviour {

	public Sprite[] allSprites;
	public GameObject bg;
	// Use this for initialization
	void Start () {
		SetBG ();
	}

	public void SetBG()
	{
		// The upper bound is exclusive, so only indices 0 to 4 can be picked.
		bg.GetComponent<SpriteRenderer>().sprite = allSprites [Random.Range (0, 5)];
	}
}

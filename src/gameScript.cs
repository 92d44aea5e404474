/*
 * Passes UI events to ShopHandler: it forwards a clicked name, copies the saved Diamonds count
 * into the shop's label, and hides the login button.
 */
using UnityEngine;

public class gameScript : MonoBehaviour {

	public ShopHandler shopHandler;
	public GameObject loginButton;

	public void UserButtonClick(string _name)
	{
		shopHandler.UserClickOn (_name);
	}

	public void UseGetDiamond()
	{
		shopHandler.Diamonds.text = PlayerPrefs.GetInt ("Diamonds").ToString ();
	}

	public void UserIsLogedIn()
	{
		loginButton.SetActive (false);
	}
}

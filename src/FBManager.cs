/*
 * Handles Facebook login, sharing and invites, and grants diamonds as rewards. PlayerPrefs key
 * "Yes" remembers whether a login succeeded ("Login") or not ("NotLogin"), so the SDK starts
 * automatically on later launches. Login runs either directly or through Initcallback once the SDK
 * is ready. A successful login then fetches first_name and then email in a chain. A shared post or
 * a non-cancelled invite adds five diamonds in PlayerPrefs and tells the GC-tagged gameScript.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class FBManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// On first run this seeds the key, so the check below compares against a known value.
		if (PlayerPrefs.HasKey ("Yes") == false) 
		{
			PlayerPrefs.SetString ("Yes", "NotLogin");
		}

		if (PlayerPrefs.GetString ("Yes") == "Login") 
		{
			FB.Init(Initcallback, OnHideUnity);
			FB.ActivateApp();
		}
	
	}

	public void GetFBLogin()
	{
		// When the SDK isn't ready, Init runs and Initcallback performs the login afterwards.
		if (!FB.IsInitialized) 
		{
						FB.Init (Initcallback, OnHideUnity);
				} 
		else 
		{
			FB.ActivateApp ();
			List<string> permissions = new List<string>();
			permissions.Add("public_profile");
			permissions.Add("email");
			FB.LogInWithReadPermissions (permissions, AuthCallBack);
		}
	}

	void Initcallback ()
	{
		if (FB.IsInitialized) 
		{

			FB.ActivateApp();
			List<string> permissions = new List<string>();
			permissions.Add("public_profile");
			permissions.Add("email");
			FB.LogInWithReadPermissions (permissions, AuthCallBack);
		}
		else
		Debug.Log ("Failed to Initialize the Facebook SDK...");
	}

	public void ShareNow()
	{
		FB.ShareLink (new System.Uri ("https://play.google.com/store/apps/details?id=com.example.game"), "Crazzy Ball", "I am playing this awesome game", new System.Uri ("https://images.example/share-image.png"), ShareCallback);


	}

	void ShareCallback (IShareResult result)
	{
		// Only a result that carries a PostId is rewarded; a success without one is just logged.
		if (result.Cancelled || !string.IsNullOrEmpty (result.Error))
						Debug.Log ("ShareLink Error: " + result.Error);
				else if (!string.IsNullOrEmpty (result.PostId))
		{
			// Print post identifier of the shared content
						Debug.Log (result.PostId);

			// GetInt returns 0 for a missing key, so a first reward stores 5; a stored 10 becomes
			// 15.
			int diamonds = PlayerPrefs.GetInt ("Diamonds");
			diamonds = diamonds + 5;
			PlayerPrefs.SetInt ("Diamonds", diamonds);
			GameObject.FindGameObjectWithTag ("GC").GetComponent<gameScript> ().UseGetDiamond ();
				} 
		else 
		{
						Debug.Log ("ShareLink success!");
				}

	}

	void OnHideUnity (bool isGameShown)
	{

	}

	void AuthCallBack (ILoginResult result)
	{
		if (FB.IsLoggedIn) {
						// Fetches the name first; DisplayUsername then requests the email.
						FB.API ("/me?fields=first_name", HttpMethod.GET, DisplayUsername);  

			// Saving "Login" makes Start initialise the SDK on the next launch.
			PlayerPrefs.SetString ("Yes", "Login");
			GameObject.FindGameObjectWithTag ("GC").GetComponent<gameScript> ().UserIsLogedIn ();
				} 
		else {
						Debug.Log ("user cancelled Login.....");
				
				}
	}
	void DisplayUsername(IResult result)
	{	
		if(result.Error == null)
		{
			Debug.Log(result.ResultDictionary["first_name"].ToString());
			FB.API("/me?fields=email", HttpMethod.GET, DisplayEmail);  
		}
		else
		{
			Debug.Log(result.Error);
		}
	}
	
	void DisplayEmail(IResult result)
	{	
		// The email field may be missing from the response, so its presence is checked before it
		// is read.
		if(result.Error == null && result.ResultDictionary.ContainsKey("email"))
		{
			Debug.Log(result.ResultDictionary["email"].ToString());
		}
	}

	public void InviteFriends()
	{
		FB.Mobile.AppInvite (new System.Uri ("https://fb.me/APP_LINK_ID"), null, HandleInviteResult);
	}

	void HandleInviteResult(IAppInviteResult result)
	{
		// Any invite result that isn't cancelled grants the same five diamonds as a share.
		if (!result.Cancelled) 
		{
			int diamonds=PlayerPrefs.GetInt("Diamonds");
			diamonds+=5;
			PlayerPrefs.SetInt("Diamonds",diamonds);
			GameObject.FindGameObjectWithTag("GC").GetComponent<gameScript>().UseGetDiamond();
		}
	}
}

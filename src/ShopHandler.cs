/*
 * Runs a shop where ball materials are bought with diamonds, keeping all state in PlayerPrefs:
 * "SelectedMaterial" holds the chosen 1-based index, "Purchased" holds bought indices as
 * concatenated digits, and "Diamonds" holds the balance. Start seeds material 1 as selected and
 * owned, restyles the shop buttons, then starts ads on the "SecondCamera" object. UserClickOn
 * selects an owned material, buys one for 100 diamonds, or swaps to the insufficient-diamonds
 * panel. UserGetReward adds 5 diamonds, and SetBallMaterial applies the selection to the "Player"
 * object.
 */
using UnityEngine;
using System.Collections;


public class ShopHandler : MonoBehaviour 
{
	public GameObject Sphere;
	public Material[] allMaterials;
	public UILabel Diamonds;
	public GameObject ShopPanel;
	public GameObject insufficientDiamondsPanel;

	// Use this for initialization
	void Start () 
	{
		if( !PlayerPrefs.HasKey("SelectedMaterial") )
		{
			PlayerPrefs.SetInt( "SelectedMaterial" , 1);
		}
		if( !PlayerPrefs.HasKey("Purchased") )
		{
			PlayerPrefs.SetString( "Purchased" , "1");
		}

		SetButtons ();

		StartCoroutine(ShowAdd());
	}

	IEnumerator ShowAdd()
	{
		
		// Waits 2 seconds before initializing, then 2 more before the banner and video loads.
		yield return new WaitForSeconds( 2 );
		GameObject.FindGameObjectWithTag ("SecondCamera").GetComponent<admobdemo> ().InitAdMOb ();
		yield return new WaitForSeconds( 2 );
		GameObject.FindGameObjectWithTag ("SecondCamera").GetComponent<admobdemo> ().ShowBanner ();
		GameObject.FindGameObjectWithTag ("SecondCamera").GetComponent<admobdemo> ().LoadRewardedVideo ();

		LoadNormalVideo ();
	}

	public void ShowRiwardedVideo()
	{
		GameObject.FindGameObjectWithTag ("SecondCamera").GetComponent<VungleComboUI> ().ShowRewardedVideo ();
	}

	public void ShowNormalVideo()
	{
		GameObject.FindGameObjectWithTag ("SecondCamera").GetComponent<admobdemo> ().ShowVideo ();
	}


	public void LoadNormalVideo()
	{
		GameObject.FindGameObjectWithTag ("SecondCamera").GetComponent<admobdemo> ().LoadVideo ();
	}
	void SetButtons()
	{
		int SelectedMaterial = PlayerPrefs.GetInt ("SelectedMaterial");
		string Purchased = PlayerPrefs.GetString ("Purchased");
		// Restyles children Ball1 to Ball8 and Text1 to Text8, and leaves unowned items as they
		// are; the selected check runs first, so an owned and selected item reads "Selected".
		for(int i = 1; i<9; i++)
		{
			GameObject Button = ShopPanel.transform.FindChild ("Ball" + i).gameObject;
			GameObject Text = ShopPanel.transform.FindChild ("Text" + i).gameObject;
			if(i == SelectedMaterial)
			{
				Button.transform.FindChild ("Play").GetComponent<UISprite>().spriteName = "Accept@4x";
				Text.GetComponent<UILabel>().text = "Selected";
				Text.transform.FindChild ("Diamond").gameObject.SetActive (false);
			}
			else if(Purchased.Contains(i.ToString()))
			{
				Button.transform.FindChild ("Play").GetComponent<UISprite>().spriteName = "ThumbUp";
				Text.GetComponent<UILabel>().text = "Select";
				Text.transform.FindChild ("Diamond").gameObject.SetActive (false);
			}
		}
	}


	public void ShowShopPanel()
	{
	
		int Diamond = PlayerPrefs.GetInt ("Diamonds");

		ShopPanel.SetActive (true);
		Diamonds.text = Diamond.ToString();
	}

	public void HideShopPanel()
	{
		ShopPanel.SetActive (false);
	}



	public void UserClickOn(string _name)
	{
		string Purchased = PlayerPrefs.GetString ("Purchased");
		int Diamond = PlayerPrefs.GetInt ("Diamonds");

		// Takes the fifth character as the index, so "Ball3" gives "3"; only one-digit indices fit
		// this and the digit-string ownership check.
		string index = _name.Substring (4, 1);

		if (Purchased.Contains (index)) 
		{
			PlayerPrefs.SetInt ("SelectedMaterial", int.Parse (index));
			SetButtons ();
		} 
		else if(Diamond>=100)
		{
			// A purchase records ownership and saves the new balance but does not change the
			// selection.
			Diamond -= 100;
			Purchased += index;
			PlayerPrefs.SetString ("Purchased", Purchased);
			PlayerPrefs.SetInt ("Diamonds", Diamond);
			Diamonds.text = Diamond.ToString ();
			SetButtons ();
		}
		else
		{
			
			ShopPanel.SetActive (false);
			insufficientDiamondsPanel.SetActive (true);
		}
	}


	public void SetBallMaterial()
	{
		int SelectedMaterial = PlayerPrefs.GetInt ("SelectedMaterial");
		// Indices start at 1, so material 1 maps to element 0 of allMaterials.
		GameObject.FindGameObjectWithTag ("Player").transform.GetComponent<MeshRenderer> ().material = allMaterials [SelectedMaterial - 1];
	}

	public void NoVideoClicked()
	{
		ShopPanel.SetActive (true);
		insufficientDiamondsPanel.SetActive (false);
	}

	public void UserGetReward()
	{
		ShopPanel.SetActive (true);
		insufficientDiamondsPanel.SetActive (false);
		int Diamond = PlayerPrefs.GetInt ("Diamonds");
		Diamond += 5;
		Diamonds.text = Diamond.ToString ();
		PlayerPrefs.SetInt ("Diamonds", Diamond);
	}



}

/*
 * Stands in for the Unity editor and player. BuildScene creates every object and component the
 * scripts expect, and sets their fields, tags and parents. It must run before any frame plays,
 * because each GameObject constructor registers the object with Engine. Main then plays five
 * seconds of frames so the Start methods and the timed ad setup run, and moves the ball. It drives
 * the shop and Facebook flows by direct calls and by SendMessage clicks, printing the saved
 * preferences and panel states after each step. The tests reuse BuildScene, so a change to names,
 * tags or hierarchy here changes what they find.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

// Does the host's part: builds the scene the editor would hold (blank placeholder art), plays frames and clicks.
public class Program
{
	static ShopHandler shop;
	static gameScript game;

	static GameObject Make (string name, GameObject parent)
	{
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent.transform);
		return go;
	}

	public static void BuildScene ()
	{
		GameObject ball = new GameObject ("Sphere") { tag = "Player" };
		ball.AddComponent<MeshRenderer> ();
		GameObject main = new GameObject ("Main Camera") { tag = "MainCamera" };
		// Ten units behind a ball at the origin; the follow test expects this z offset to be kept,
		// so a ball at z 3 gives a camera at z -7.
		main.transform.position = new Vector3 (0, 0, -10);
		main.AddComponent<Camera> ();
		main.AddComponent<cameraScript> ();
		GameObject ui = new GameObject ("UI Camera") { tag = "SecondCamera" };
		ui.AddComponent<Camera> ();
		UIViewport viewport = ui.AddComponent<UIViewport> ();
		// The corners' screen points on the main camera set the UI camera's rect. At 100 pixels
		// per unit on a 1000-pixel screen, (-2,2) maps to (300,700) and (3,-1) maps to (800,400),
		// giving x 0.3, y 0.4, width 0.5 and height 0.3.
		viewport.topLeft = Make ("TopLeft", ui).transform;
		viewport.topLeft.position = new Vector3 (-2, 2, 0);
		viewport.bottomRight = Make ("BottomRight", ui).transform;
		viewport.bottomRight.position = new Vector3 (3, -1, 0);
		ui.AddComponent<admobdemo> ();
		ui.AddComponent<VungleComboUI> ();
		GameObject bg = new GameObject ("bg");
		bg.AddComponent<SpriteRenderer> ();
		ChangeBG changeBG = bg.AddComponent<ChangeBG> ();
		changeBG.bg = bg;
		changeBG.allSprites = new Sprite[5];
		for (int i = 0; i < 5; i++) {
			changeBG.allSprites [i] = new Sprite { name = "bg" + (i + 1) };
		}
		GameObject gc = new GameObject ("GameController") { tag = "GC" };
		shop = gc.AddComponent<ShopHandler> ();
		shop.Sphere = ball;
		shop.allMaterials = new Material[8];
		shop.ShopPanel = new GameObject ("ShopPanel");
		// Names run from Ball1 to Ball8 and Text1 to Text8, and the material for Ball i sits at
		// allMaterials[i-1], so a saved SelectedMaterial of 8 picks allMaterials[7].
		for (int i = 1; i < 9; i++) {
			shop.allMaterials [i - 1] = new Material { name = "Ball" + i };
			ButtonClicked button = Make ("Ball" + i, shop.ShopPanel).AddComponent<ButtonClicked> ();
			// Each button's Play child and each label's Diamond child are looked up by name, and
			// GameObject.Find returns the first match, which is Ball1's Play.
			Make ("Play", button.gameObject).AddComponent<UISprite> ();
			UILabel text = Make ("Text" + i, shop.ShopPanel).AddComponent<UILabel> ();
			Make ("Diamond", text.gameObject);
		}
		shop.ShopPanel.SetActive (false);
		shop.Diamonds = Make ("Diamonds", shop.ShopPanel).AddComponent<UILabel> ();
		shop.insufficientDiamondsPanel = new GameObject ("InsufficientDiamonds");
		shop.insufficientDiamondsPanel.SetActive (false);
		game = gc.AddComponent<gameScript> ();
		game.shopHandler = shop;
		game.loginButton = new GameObject ("FBLogin");
		gc.AddComponent<FBManager> ();
		GameObject gem = new GameObject ("Gem");
		gem.transform.position = new Vector3 (0, 1, 5);
		gem.AddComponent<gemHover> ();
		gem.AddComponent<gemRotate> ();
		new GameObject ("Effect").AddComponent<particleScript> ();
		new GameObject ("SoundManager").AddComponent<SoundManager> ();
		new GameObject ("Managers").AddComponent<ManagerBase> ();
	}

	static void Report (string step)
	{
		Console.WriteLine ("> {0}: diamonds {1}, label {2}, owned {3}, selected {4}, shop {5}, too few {6}, login {7}", step,
			PlayerPrefs.GetInt ("Diamonds"), shop.Diamonds.text, PlayerPrefs.GetString ("Purchased"), PlayerPrefs.GetInt ("SelectedMaterial"),
			shop.ShopPanel.activeSelf, shop.insufficientDiamondsPanel.activeSelf, game.loginButton.activeSelf);
	}

	public static void Main ()
	{
		BuildScene ();
		FB.Profile = new Dictionary<string, string> { { "first_name", "Ana" }, { "email", "ana@example.com" } };
		Engine.Play (5);
		// The ball is moved after the scene settles, and one more second of frames lets the camera
		// follow it.
		shop.Sphere.transform.position = new Vector3 (3, 1, 4);
		Engine.Play (1);
		FBManager fb = game.GetComponent<FBManager> ();
		GameObject ball2 = GameObject.Find ("Ball2");
		shop.ShowShopPanel ();
		Report ("open the shop");
		ball2.SendMessage ("OnClick");
		Report ("click Ball2");
		shop.NoVideoClicked ();
		// The first Ball2 click fails with no diamonds. At 5 diamonds a video, these 18 videos
		// give 90, and the share and invite below add 5 each, reaching exactly the 100 that Ball2
		// costs.
		for (int i = 0; i < 18; i++) {
			shop.ShowRiwardedVideo ();
		}
		Report ("watch 18 videos");
		fb.GetFBLogin ();
		fb.ShareNow ();
		fb.InviteFriends ();
		Report ("log in, share, invite");
		// With 100 diamonds, the first click buys Ball2 and leaves 0, and the second click selects
		// it at no cost; SetBallMaterial then puts its material on the sphere.
		ball2.SendMessage ("OnClick");
		ball2.SendMessage ("OnClick");
		shop.SetBallMaterial ();
		Report ("buy and select Ball2");
		Camera ui = GameObject.Find ("UI Camera").GetComponent<Camera> ();
		Transform gem = GameObject.Find ("Gem").transform;
		Console.WriteLine ("skin {0}, background {1}, camera {2}, viewport {3} size {4}, gem {5} turned {6}, effect gone {7}, sound manager {8}",
			shop.Sphere.GetComponent<MeshRenderer> ().material.name, GameObject.Find ("bg").GetComponent<SpriteRenderer> ().sprite.name,
			Camera.main.transform.position, ui.rect, ui.orthographicSize, gem.position, gem.localRotation.eulerAngles.y,
			GameObject.Find ("Effect") == null, UnityEngine.Object.FindObjectOfType<ManagerBase> ().soundManager != null);
	}
}

/*
 * Checks the scripts against the stubbed engine through what a scene shows: saved PlayerPrefs,
 * label texts, panel activity and object positions. Each test gets a new instance, whose
 * constructor clears the engine, preferences and Facebook state and then rebuilds the example
 * scene. Most tests play one Engine.Frame first so the Start methods run. They then call script
 * methods directly or send OnClick, and compare the results against numbers traced through the
 * frame time of 0.125 seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: each test starts from a new scene, PlayerPrefs and Facebook SDK.
public class JobTests
{
	ShopHandler shop;
	FBManager fb;
	admobdemo admob;
	Dictionary<string, string> ana = new Dictionary<string, string> { { "first_name", "Ana" }, { "email", "a@b.c" } };

	public JobTests ()
	{
		// Reset must come before BuildScene, because every GameObject constructor adds itself to
		// the static list that Find and FindObjectOfType search.
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		FB.IsInitialized = FB.IsLoggedIn = false;
		FB.Profile = null;
		Program.BuildScene ();
		shop = Object.FindObjectOfType<ShopHandler> ();
		fb = Object.FindObjectOfType<FBManager> ();
		admob = Object.FindObjectOfType<admobdemo> ();
	}

	static string Text (string name)
	{
		return GameObject.Find (name).GetComponent<UILabel> ().text;
	}

	static void Balance (int diamonds)
	{
		// Checks both the saved count and the shop's label, so a change that updates one without
		// the other fails.
		Assert.Equal (diamonds, PlayerPrefs.GetInt ("Diamonds"));
		Assert.Equal (diamonds.ToString (), Text ("Diamonds"));
	}

	[Fact]
	public void BallClickReachesShop ()
	{
		PlayerPrefs.SetInt ("Diamonds", 100);
		Engine.Frame ();
		GameObject.Find ("Ball3").SendMessage ("OnClick");
		// The expected "13" is the starting "1", which the too-few test also sees, followed by the
		// digit of the bought ball.
		Assert.Equal ("13", PlayerPrefs.GetString ("Purchased"));
	}

	[Fact]
	public void ShopStartMarksSelectedAndOwned ()
	{
		PlayerPrefs.SetString ("Purchased", "14");
		Engine.Frame ();
		// GameObject.Find returns Ball1's Play, the first one made.
		Assert.Equal ("Accept@4x", GameObject.Find ("Play").GetComponent<UISprite> ().spriteName);
		// With "14" owned and no selection saved, Ball1 reads Selected, Ball4 reads Select with
		// its price diamond hidden, and the label of unowned Ball2 stays null.
		Assert.Equal (new[] { "Selected", null, "Select" }, new[] { Text ("Text1"), Text ("Text2"), Text ("Text4") });
		Assert.False (GameObject.Find ("Text4").transform.FindChild ("Diamond").gameObject.activeSelf);
	}

	[Fact]
	public void AdsStartTwoSecondsApart ()
	{
		// Play(2.5) runs 20 frames, from time 0 to 2.375; the next Play(2) runs up to 4.375, so
		// the banner and both videos are expected between those two points, after initialisation.
		Engine.Play (2.5f);
		Assert.True (admob.initialised && !admob.bannerShown);
		Engine.Play (2);
		Assert.True (admob.bannerShown && admob.rewardedVideoLoaded && admob.videoLoaded);
	}

	[Fact]
	public void ShopPanelOpensWithBalance ()
	{
		PlayerPrefs.SetInt ("Diamonds", 42);
		shop.ShowShopPanel ();
		Assert.True (shop.ShopPanel.activeSelf);
		Balance (42);
		shop.HideShopPanel ();
		Assert.False (shop.ShopPanel.activeSelf);
	}

	[Fact]
	public void BuyForHundredThenSelectFree ()
	{
		PlayerPrefs.SetInt ("Diamonds", 150);
		Engine.Frame ();
		// 150 minus the price of 100 leaves 50; the second click on the now-owned ball selects it
		// without charge.
		shop.UserClickOn ("Ball5");
		shop.UserClickOn ("Ball5");
		Assert.Equal (5, PlayerPrefs.GetInt ("SelectedMaterial"));
		Balance (50);
	}

	[Fact]
	public void TooFewDiamondsShowsPanelUntilNoVideo ()
	{
		PlayerPrefs.SetInt ("Diamonds", 99);
		Engine.Frame ();
		// 99 is one short of the price of 100, so nothing is bought and the too-few panel replaces
		// the shop panel.
		shop.UserClickOn ("Ball2");
		Assert.Equal ("1", PlayerPrefs.GetString ("Purchased"));
		Assert.True (!shop.ShopPanel.activeSelf && shop.insufficientDiamondsPanel.activeSelf);
		shop.NoVideoClicked ();
		Assert.True (shop.ShopPanel.activeSelf && !shop.insufficientDiamondsPanel.activeSelf);
	}

	[Fact]
	public void BallSkinIsSelectedMaterial ()
	{
		PlayerPrefs.SetInt ("SelectedMaterial", 8);
		shop.SetBallMaterial ();
		Assert.Same (shop.allMaterials [7], GameObject.Find ("Sphere").GetComponent<MeshRenderer> ().material);
	}

	[Fact]
	public void VideosRewardAndPlay ()
	{
		// Five seconds of frames let the timed ad setup finish; one rewarded video then adds 5
		// diamonds and reopens the shop.
		Engine.Play (5);
		shop.ShowRiwardedVideo ();
		Balance (5);
		Assert.True (shop.ShopPanel.activeSelf);
		shop.ShowNormalVideo ();
		Assert.False (admob.videoLoaded);
		shop.LoadNormalVideo ();
		Assert.True (admob.videoLoaded);
	}

	[Fact]
	public void LoginSavesAndLogsNameThenEmailUnlessCancelled ()
	{
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		Engine.Frame ();
		Assert.False (FB.IsInitialized);
		fb.GetFBLogin ();
		Assert.Contains ("user cancelled", log.ToString ());
		Assert.Equal ("NotLogin", PlayerPrefs.GetString ("Yes"));
		FB.Profile = ana;
		fb.GetFBLogin ();
		// Debug.Log writes through Console, so the logged first name and email appear in order in
		// the captured text.
		Assert.Contains ("Ana\na@b.c", log.ToString ());
		Assert.Equal ("Login", PlayerPrefs.GetString ("Yes"));
		Assert.False (GameObject.Find ("FBLogin").activeSelf);
		ana.Remove ("email");
		// With the email removed, the API result lacks that field; the test only requires that
		// this call does not throw.
		fb.GetFBLogin ();
	}

	[Fact]
	public void LoginByItselfOnLaterStart ()
	{
		PlayerPrefs.SetString ("Yes", "Login");
		FB.Profile = ana;
		Engine.Frame ();
		Assert.False (GameObject.Find ("FBLogin").activeSelf);
	}

	[Fact]
	public void ShareEarnsUnlessCancelled ()
	{
		// While Profile is null every dialog is cancelled and pays nothing; after that, two
		// completed shares pay 5 each.
		fb.ShareNow ();
		Assert.Equal (0, PlayerPrefs.GetInt ("Diamonds"));
		FB.Profile = ana;
		fb.ShareNow ();
		fb.ShareNow ();
		Balance (10);
	}

	[Fact]
	public void InviteEarnsUnlessCancelled ()
	{
		fb.InviteFriends ();
		Assert.Equal (0, PlayerPrefs.GetInt ("Diamonds"));
		FB.Profile = ana;
		fb.InviteFriends ();
		Balance (5);
	}

	[Fact]
	public void BackgroundIsAnyOfFive ()
	{
		Engine.Frame ();
		Assert.Contains (GameObject.Find ("bg").GetComponent<SpriteRenderer> ().sprite, Object.FindObjectOfType<ChangeBG> ().allSprites);
	}

	[Fact]
	public void CameraFollowsXAndZ ()
	{
		Engine.Frame ();
		GameObject.Find ("Sphere").transform.position = new Vector3 (1, 2, 3);
		Engine.Frame ();
		// x follows the ball, y stays 0, and z keeps the 10-unit offset, so a ball at z 3 gives a
		// camera at z -7.
		Assert.Equal ("(1.00, 0.00, -7.00)", Camera.main.transform.position.ToString ());
	}

	[Fact]
	public void ViewportFromCornersOnMainCamera ()
	{
		Engine.Frame ();
		Camera ui = GameObject.Find ("UI Camera").GetComponent<Camera> ();
		// The expected rect is the corners' screen points divided by the 1000-pixel screen, as
		// traced in BuildScene; the orthographic size is expected to equal the rect's height.
		Assert.Equal ("(x:0.30, y:0.40, width:0.50, height:0.30)", ui.rect.ToString ());
		Assert.Equal (0.3f, ui.orthographicSize, 4);
	}

	[Fact]
	public void GemBobsAndTurns ()
	{
		Transform gem = GameObject.Find ("Gem").transform;
		List<float> heights = new List<float> ();
		// Forty frames cover 5 seconds, in which the gem must bob 0.1 above and below its starting
		// height of 1 and turn 1 degree per frame.
		for (int i = 0; i < 40; i++) {
			Engine.Frame ();
			heights.Add (gem.position.y);
		}
		Assert.Equal (0.9f, heights.Min (), 2);
		Assert.Equal (1.1f, heights.Max (), 2);
		Assert.Equal (40, gem.localRotation.eulerAngles.y);
	}

	[Fact]
	public void EffectGoneAfterOneSecond ()
	{
		// Play(1) runs frames at times 0 to 0.875, so a removal due at time 1 happens only in the
		// next frame.
		Engine.Play (1);
		Assert.NotNull (GameObject.Find ("Effect"));
		Engine.Frame ();
		Assert.Null (GameObject.Find ("Effect"));
	}

	[Fact]
	public void SoundManagerFoundAgainAfterDestroy ()
	{
		ManagerBase managers = Object.FindObjectOfType<ManagerBase> ();
		// After the frame the destroyed object compares equal to null, so soundManager must yield
		// the new component rather than the old reference.
		Object.Destroy (managers.soundManager.gameObject, 0);
		Engine.Frame ();
		SoundManager second = new GameObject ("Sound").AddComponent<SoundManager> ();
		Assert.Same (second, managers.soundManager);
	}
}

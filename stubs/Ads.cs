// Stand-ins for the AdMob plugin's script (admobdemo) and the Vungle plugin's script (VungleComboUI): ad services.
using UnityEngine;

public class admobdemo : MonoBehaviour
{
	public bool initialised, bannerShown, rewardedVideoLoaded, videoLoaded;

	public void InitAdMOb ()
	{
		initialised = true;
	}

	public void ShowBanner ()
	{
		bannerShown |= initialised;
	}

	public void LoadRewardedVideo ()
	{
		rewardedVideoLoaded |= initialised;
	}

	public void LoadVideo ()
	{
		videoLoaded |= initialised;
	}

	public void ShowVideo ()
	{
		if (videoLoaded) {
			Debug.Log ("AdMob video played");
			videoLoaded = false;
		}
	}
}

// The viewer always watches to the end, and the reward goes to the scene's shop.
public class VungleComboUI : MonoBehaviour
{
	public void ShowRewardedVideo ()
	{
		Debug.Log ("Vungle rewarded video watched");
		FindObjectOfType<ShopHandler> ().UserGetReward ();
	}
}

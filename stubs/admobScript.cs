// Stand-in for the ad plug-in's admobScript: it serves no ad and reaches no network. Each call
// logs a line and keeps what a real plug-in would be showing.
using UnityEngine;

public class admobScript : MonoBehaviour {

	public bool bannerShown;
	public int interstitialsShown;

	public void ShowBanner () {
		bannerShown = true;
		Debug.Log ("admob: banner shown");
	}

	public void HideBanner () {
		bannerShown = false;
		Debug.Log ("admob: banner hidden");
	}

	public void ShowInterstitial () {
		interstitialsShown++;
		Debug.Log ("admob: interstitial shown");
	}
}

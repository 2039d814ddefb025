// Stand-in for the Android ad and rating bridge (an ad service, not to be had here). Each call
// only logs what it would show. The project reaches it only on Android.
using UnityEngine;

public class UseAndroidMethod {
	public static UseAndroidMethod myuse = new UseAndroidMethod();
	public void DisPlayBannerWithPosition (int gravity, int margin) { Debug.Log("banner at " + gravity + ", " + margin); }
	public void DisplayInterstitial () { Debug.Log("interstitial ad"); }
	public void HideBanner () { Debug.Log("banner hidden"); }
	public void Rate () { Debug.Log("rating page"); }
}

// Stand-ins for the Android ad networks' Unity plug-ins (Chartboost, AdMob, Heyzap, Mobilecore): no network; each
// call logs one line naming the network and what it was asked, so a run shows which network's ad would show.
using UnityEngine;

namespace UnityAndroid
{
	public static class ChartboostAndroid
	{
		public static void init (string appId, string appSignature, bool cacheAtStart) { Debug.Log ("Chartboost: init " + appId); }
		public static void cacheInterstitial (string location) { Debug.Log ("Chartboost: cache interstitial " + location); }
	}

	public static class Chartboost
	{
		public static void showInterstitial (string location) { Debug.Log ("Chartboost: show interstitial " + location); }
	}

	public static class AdMobAndroid
	{
		public static void init (string publisherId) { Debug.Log ("AdMob: init " + publisherId); }
		public static void requestInterstital (string unitId) { Debug.Log ("AdMob: request interstitial " + unitId); }
		public static void displayInterstital () { Debug.Log ("AdMob: show interstitial"); }
	}

	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		public static void start (string publisherId, int flags) { Debug.Log ("Heyzap: start " + publisherId); }
	}

	public static class HZInterstitialAd
	{
		public static void show (string tag) { Debug.Log ("Heyzap: show interstitial " + tag); }
	}

	public class MobilecoreUserProperties
	{
		public void setAgeRange (int from, int to) { Debug.Log ("Mobilecore: age " + from + "-" + to); }
		public void setGender (int gender) { Debug.Log ("Mobilecore: gender " + gender); }
	}

	public class MobilecoreAndroid
	{
		public MobilecoreAndroid (string devHash, int logLevel, GameObject listener, MobilecoreUserProperties properties, string[] adUnits) {
			Debug.Log ("Mobilecore: init " + devHash + ", caching " + string.Join (", ", adUnits));
		}

		public void ShowInterstitial () { Debug.Log ("Mobilecore: show interstitial"); }
	}
}

/*
 * Starts four ad SDKs in turn from a coroutine, pausing a second before each step, then on every
 * ReklamGoster call shows one network's interstitial in rotation. The rotation counter is kept in
 * PlayerPrefs, so the sequence carries on across sessions.
 */
using UnityEngine;
using System.Collections;

using UnityAndroid;
public class ReklamIsleri : MonoBehaviour {

	public string chaAnd_01;
	public string chaAnd_02;
	public string admAnd_02;
	int reklamSirasi;
	
	int gosterimSayisi;
	
	MobilecoreAndroid mMobilecoreAndroid;
	// Use this for initialization
	void Start () {
		// Run as a coroutine so SDK setup can wait between steps without blocking Start.
		StartCoroutine ("StartIE");
	}
	
	IEnumerator StartIE (){
		yield return new WaitForSeconds(1.0f);
		// Android
		ChartboostAndroid.init(chaAnd_01,chaAnd_02,true);
		ChartboostAndroid.cacheInterstitial("default");
		yield return new WaitForSeconds(1.0f);
		AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
		AdMobAndroid.requestInterstital(admAnd_02);
		yield return new WaitForSeconds(1.0f);
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID",HeyzapAds.FLAG_NO_OPTIONS);
		yield return new WaitForSeconds(1.0f);
		
		MobilecoreUserProperties userProperties = new MobilecoreUserProperties();
		userProperties.setAgeRange(10, 60);
		userProperties.setGender(3);

		mMobilecoreAndroid = new MobilecoreAndroid(
			"YOUR_MOBILECORE_DEV_HASH",
			1,
			gameObject,  // the pass-through UnityObject
			userProperties,
		new string[] {"ad_unit_interstitial", "ad_unit_direct_to_market", "ad_unit_stickeez"}   // ad units to pre-cache in the background
		);
	}
	
	public void ReklamGoster () {
		
		gosterimSayisi = PlayerPrefs.GetInt("tekMiCiftMi");

		// Cycles 0 to 3; a stored count of 6 gives 2, selecting AdMob.
		reklamSirasi = gosterimSayisi % 4;


		// Until StartIE creates Mobilecore, about four seconds after Start, case 0 drops to the
		// final Chartboost branch.
		if(reklamSirasi == 0 && mMobilecoreAndroid != null)
		{
			mMobilecoreAndroid.ShowInterstitial();

		}else
		if(reklamSirasi == 1)
		{
			HZInterstitialAd.show("default");

		}else
		if(reklamSirasi == 2)
		{
			AdMobAndroid.displayInterstital();
		
		}else
		{
			Chartboost.showInterstitial("default");
		}

	// Incremented whichever branch ran, so the next call moves to the next slot.
	gosterimSayisi ++;

	PlayerPrefs.SetInt("tekMiCiftMi", gosterimSayisi);
	}
}

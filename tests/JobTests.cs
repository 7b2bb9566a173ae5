/*
 * Plays the game through Program.Command and the Engine's frames, then checks objects, texts,
 * images, PlayerPrefs and console output. Play's constructor resets the shared static state and
 * calls Program.Open, so each test starts on the menu scene with no save. Its helpers find objects
 * by name, open a level and capture the log. MenuTests, LevelTests and HelperTests drive menu,
 * level and helper code with typed commands, waits and direct calls. Engine, Time and PlayerPrefs
 * are static, and PlayerPrefs writes a file, so the tests rely on running one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-ins hold static state (the scene, time scale, PlayerPrefs), so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts the game anew from no saved game, as the start does, and plays it with its commands.</summary>
public abstract class Play
{
	protected Play () {
		// The save must be cleared before Open, because Open builds the menu and runs its first
		// frame at once, so any Start that reads PlayerPrefs sees an empty save.
		PlayerPrefs.DeleteAll ();
		// A loss test leaves timeScale at 0, and with 0 every later frame's deltaTime is 0, so
		// waits would not move game time.
		Time.timeScale = 1;
		// XPPackAddsOnlyWhenPaid sets this to true.
		IAP.paid = false;
		Program.Open ();
	}

	/// <summary>
	/// Unlike Main, nothing catches here, so a command that throws fails the test.
	/// </summary>
	protected static void Do (params string[] lines) { foreach (var l in lines) Program.Command (l); }
	/// <summary>
	/// First throws when no object has the name; with duplicate names it returns the earliest
	/// created.
	/// </summary>
	protected static GameObject O (string name) { return Engine.Objects.First (g => g.name == name); }
	protected static string Text (string name) { return O (name).GetComponent<Text> ().text; }
	protected static Image Img (string name) { return O (name).GetComponent<Image> (); }
	protected static int Pref (string key) { return PlayerPrefs.GetInt (key); }
	protected static string Scene () { return SceneManager.GetActiveScene ().name; }

	/// <summary>Opens the level as MenuAyarlar does: the page saved as "secilenSahne", then its scene.</summary>
	protected static void Level (int page) {
		// The key is saved before Load, because Load builds the scene and runs its first frame
		// immediately. Program.Open's BuildScene builds the same level for every name but "menu",
		// so the page changes only the saved key and the scene's name.
		PlayerPrefs.SetInt ("secilenSahne", page);
		Engine.Load ("sahne_" + page);
	}

	protected static string Logged (Action play) {
		var old = Console.Out;
		var log = new StringWriter ();
		Console.SetOut (log);
		// The finally block restores the console even when play throws, so later tests still
		// print.
		try { play (); } finally { Console.SetOut (old); }
		return log.ToString ();
	}
}

public class MenuTests : Play
{
	/// <summary>
	/// Wire names the slots of an Image[] field after the field plus the index, which gives
	/// BolumImg0 to BolumImg3; an enabled image counts as a locked slot.
	/// </summary>
	static bool[] Locks () { return Enumerable.Range (0, 4).Select (i => Img ("BolumImg" + i).enabled).ToArray (); }

	[Fact]
	public void FirstStartSetsUpTheSaveAndALaterStartKeepsIt () {
		Assert.Equal ("1,000", Text ("_totalXP"));
		Assert.Equal (new[] { 1, 0, 1000, 1, 0, 0 }, new[] { "ilkVurus", "secilenKamyon", "totalXP", "arac0", "arac1", "sonAcilanBolum" }.Select (Pref));
		PlayerPrefs.SetInt ("totalXP", 3000);
		// Open again without clearing the save acts as a second start of the game.
		Program.Open ();
		Assert.Equal ("3,000", Text ("_totalXP"));
	}

	[Fact]
	public void BrowseShowsPanelsSlidesPagesWithPricesAndOpensReachedLevels () {
		Do ("MenuAyarlar.SatisBTN");
		Assert.True (O ("Satis").activeSelf && !O ("Kamyon").activeSelf && !O ("sagOk").activeSelf);
		Do ("MenuAyarlar.KamyonBTN", "MenuAyarlar.sagaKayBTN");
		Assert.True (O ("Kamyon").activeSelf && !O ("Satis").activeSelf && O ("sagOk").activeSelf);
		// The first slide puts PanelANA at -800; three more would reach -3200, so the expected
		// -2400 means sliding stops at the fourth page.
		Assert.Equal (-800, O ("PanelANA").transform.localPosition.x);
		Assert.Equal ("2,000 xP", Text ("fiyatLBL"));
		Do ("MenuAyarlar.sagaKayBTN", "MenuAyarlar.sagaKayBTN", "MenuAyarlar.sagaKayBTN");
		Assert.Equal (-2400, O ("PanelANA").transform.localPosition.x);
		Assert.Equal ("9,000 xP", Text ("fiyatLBL"));
		Do ("MenuAyarlar.SolaKayBTN");
		// Sliding left from the fourth page lands on the third, priced 5,000.
		Assert.Equal ("5,000 xP", Text ("fiyatLBL"));
		Do ("MenuAyarlar.SahneBTN");
		Assert.True (O ("Sahne").activeSelf && O ("bolumlerAna").activeSelf);
		Assert.Equal (0, O ("PanelANA").transform.localPosition.x);
		// With sonAcilanBolum still 0, only the first slot is open.
		Assert.Equal (new[] { false, true, true, true }, Locks ());
	}

	[Fact]
	public void LockPagesFullyPartlyAndNotReached () {
		// With four slots a page, 5 opens all of page 0, slots 4 and 5 on page 1, and nothing on
		// page 2.
		PlayerPrefs.SetInt ("sonAcilanBolum", 5);
		Program.Open ();
		Do ("MenuAyarlar.SahneBTN");
		Assert.Equal (new[] { false, false, false, false }, Locks ());
		Do ("MenuAyarlar.sagaKayBTN");
		Assert.Equal (new[] { false, false, true, true }, Locks ());
		Do ("MenuAyarlar.sagaKayBTN");
		Assert.Equal (new[] { true, true, true, true }, Locks ());
	}

	[Fact]
	public void BuyATruckWithXP () {
		PlayerPrefs.SetInt ("totalXP", 2500);
		Do ("MenuAyarlar.KamyonBTN", "MenuAyarlar.sagaKayBTN", "MenuAyarlar.BuyEkranAc");
		Assert.True (O ("BuyEkran").activeSelf);
		Do ("MenuAyarlar.SatisYes");
		Assert.False (O ("BuyEkran").activeSelf);
		// 2500 less the 2,000 price leaves 500, and the bought truck becomes the chosen one.
		Assert.Equal ((1, 500, 1), (Pref ("arac1"), Pref ("totalXP"), Pref ("secilenKamyon")));
		Assert.Equal ("500", Text ("_totalXP"));
	}

	[Fact]
	public void BuyScreenRefusedBelowThePriceAndClosedByNo () {
		// The starting 1000 XP is below the 2,000 price, so the buy screen stays closed.
		Do ("MenuAyarlar.KamyonBTN", "MenuAyarlar.sagaKayBTN", "MenuAyarlar.BuyEkranAc");
		Assert.False (O ("BuyEkran").activeSelf);
		Do ("MenuAyarlar.SolaKayBTN", "MenuAyarlar.BuyEkranAc");
		Assert.True (O ("BuyEkran").activeSelf);
		Do ("MenuAyarlar.SatisNo");
		Assert.False (O ("BuyEkran").activeSelf);
		Assert.Equal (1000, Pref ("totalXP"));
	}

	[Fact]
	public void ChooseAnOwnedTruckOnly () {
		PlayerPrefs.SetInt ("arac1", 1);
		Do ("MenuAyarlar.KamyonBTN", "MenuAyarlar.sagaKayBTN", "MenuAyarlar.KamyonSec 1");
		Assert.Equal (1, Pref ("secilenKamyon"));
		Assert.True (O ("drkSPR").activeSelf);
		// Truck 2 is not owned, so the choice stays at 1.
		Do ("MenuAyarlar.sagaKayBTN", "MenuAyarlar.KamyonSec 2");
		Assert.Equal (1, Pref ("secilenKamyon"));
	}

	[Fact]
	public void OpenALevelFromAnOpenSlotOnly () {
		PlayerPrefs.SetInt ("sonAcilanBolum", 4);
		PlayerPrefs.SetInt ("secilenBolum", 3);
		Program.Open ();
		// On page 1, slot 1 is level 5, past the last reached level 4, so no scene loads.
		Do ("MenuAyarlar.SahneBTN", "MenuAyarlar.sagaKayBTN", "MenuAyarlar.BolumAc_1");
		Assert.Equal ("menu", Scene ());
		Assert.False (O ("kumSaati").activeSelf);
		// Calling the method directly skips Command's EndOfFrame, so the hourglass can be seen
		// before the pending scene replaces the menu.
		Object.FindObjectOfType<MenuAyarlar> ().BolumAc_0 ();
		Assert.True (O ("kumSaati").activeSelf);
		Engine.EndOfFrame ();
		Assert.Equal ("sahne_1", Scene ());
		Assert.Equal ((1, 0), (Pref ("secilenSahne"), Pref ("secilenBolum")));
	}

	[Fact]
	public void XPPackAddsOnlyWhenPaid () {
		Assert.Contains ("Product list received", Logged (Program.Open));
		Assert.Contains ("longvehicle_0 not paid", Logged (() => Do ("Satinalma.SatinalBtn0")));
		Assert.Equal (1000, Pref ("totalXP"));
		IAP.paid = true;
		Do ("Satinalma.SatinalBtn0", "Satinalma.SatinalBtn1");
		// Two paid packs take 1000 to 16000, 15000 added in all.
		Assert.Equal (16000, Pref ("totalXP"));
	}

	[Fact]
	public void AdsComeUpOneSecondApartAndTakeTurns () {
		var log = Logged (() => Do ("wait 4", "ReklamIsleri.ReklamGoster", "ReklamIsleri.ReklamGoster", "ReklamIsleri.ReklamGoster", "ReklamIsleri.ReklamGoster"));
		// The inits must come in this order, then four shows running through the networks in
		// reverse.
		Assert.Matches (new Regex ("Chartboost: init.*AdMob: init.*Heyzap: start.*Mobilecore: init.*"
			+ "Mobilecore: show.*Heyzap: show.*AdMob: show.*Chartboost: show", RegexOptions.Singleline), log);
		Assert.Equal (4, Pref ("tekMiCiftMi"));
	}

	[Fact]
	public void AdSlotZeroFallsToChartboostBeforeMobilecoreAndTheTurnIsSaved () {
		// At 3.5 seconds there is no Mobilecore line, not even its init, while after 4 seconds
		// (test above) there is.
		var log = Logged (() => Do ("wait 3.5", "ReklamIsleri.ReklamGoster"));
		Assert.DoesNotContain ("Mobilecore", log);
		Assert.Contains ("Chartboost: show", log);
		// The turn survives a restart through PlayerPrefs, so the next ad comes from the following
		// network.
		Program.Open ();
		Assert.Contains ("Heyzap: show", Logged (() => Do ("ReklamIsleri.ReklamGoster")));
	}
}

public class LevelTests : Play
{
	[Fact]
	public void GaugesShowTheInputsTheTotalAndTheDistanceLeft () {
		PlayerPrefs.SetInt ("TotalKM", 1950);
		Level (0);
		// Moving the truck to z 100 puts the plate, 4 back, at z 96, which is 204 from VarisOk at
		// z 300.
		Do ("RCCDashboardInputs.RPM 2500", "RCCDashboardInputs.KMH 90", "RCCDashboardInputs.Gear 2", "move Truck 0 0 100", "wait 1");
		// Gear 2 is expected to show as "3", and TotalKM 2040 as "2".
		Assert.Equal (new[] { "2500", "90", "3", "2", "204 M" }, new[] { "RPMLabel", "KMHLabel", "GearLabel", "TotalKMLabel", "KalanKMLabel" }.Select (Text));
		Assert.Equal (2040, Pref ("TotalKM"));
		Do ("RCCDashboardInputs.Gear -1", "wait 0.1");
		Assert.Equal ("R", Text ("GearLabel"));
	}

	[Fact]
	public void TimeCountsDownFromTheLevelsLimit () {
		// Level 3's limit is 180, so 30 seconds leaves 150 and a fill of 150/180.
		Level (3);
		Do ("wait 30");
		Assert.Equal ("150", Text ("maviTXT"));
		Assert.Equal (150f / 180, Img ("maviBar").fillAmount, 3);
	}

	[Fact]
	public void TimeBarBlinksBelow50AndTheLossMenuOpensAt1 () {
		Level (0);
		// Level 0's limit is 250. After 201.3 seconds 48.7 are left, shown as 49 and below 50, so
		// the bar turns off; 47 more leave 1.7, and one more leaves 0.7, which opens the panel.
		Do ("wait 200.3");
		Assert.True (Img ("maviBar").enabled);
		Do ("wait 1");
		Assert.Equal ("49", Text ("maviTXT"));
		Assert.False (Img ("maviBar").enabled);
		Do ("wait 47");
		Assert.False (O ("KayipPanel").activeSelf);
		Do ("wait 1");
		Assert.True (O ("KayipPanel").activeSelf);
	}

	[Fact]
	public void CrashCountsOnceInTheGraceAndFillsTheHealthBar () {
		Level (0);
		// The second crash falls within one second of the first and is ignored; after 1.3 seconds
		// the third counts, taking health from 90 to 80.
		Do ("RCCUIDashboardDisplay.CarpmaSayaci", "wait 1", "RCCUIDashboardDisplay.CarpmaSayaci");
		Assert.Equal ("90", Text ("yesilTXT"));
		Assert.Equal (0.9f, Img ("yesilBar").fillAmount, 3);
		Do ("wait 0.3", "RCCUIDashboardDisplay.CarpmaSayaci");
		Assert.Equal ("80", Text ("yesilTXT"));
	}

	[Fact]
	public void LossMenuOpensWhenNoCrashesAreLeft () {
		Level (3);
		for (int i = 0; i < 4; i++)
			Do ("RCCUIDashboardDisplay.CarpmaSayaci", "wait 1.3");
		Assert.False (O ("KayipPanel").activeSelf);
		Do ("RCCUIDashboardDisplay.CarpmaSayaci", "wait 1.3");
		Assert.True (O ("KayipPanel").activeSelf);
	}

	[Fact]
	public void LossMenuSaysYouFailedAndStopsTime () {
		Level (0);
		// With timeScale at 0 the frames still run but the clock stays at 250.
		Do ("OyunYoneticisi.KayipAcMenu", "wait 5");
		Assert.True (O ("KayipPanel").activeSelf);
		Assert.Equal ("You Failed", Text ("_info"));
		Assert.True (Img ("_alertImg").enabled && !Img ("_starImg").enabled);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("250", Text ("maviTXT"));
	}

	[Fact]
	public void WinningAddsXPAndShowsTheStar () {
		PlayerPrefs.SetInt ("totalXP", 1500);
		Level (0);
		// Basardin after Basaramadin must swap the images back and add between 500 and 999 XP.
		Do ("MessageBox.Basaramadin", "MessageBox.Basardin");
		int xp = Pref ("totalXP") - 1500;
		Assert.InRange (xp, 500, 999);
		Assert.Equal (xp + " XP", Text ("_info"));
		Assert.True (Img ("_starImg").enabled && !Img ("_alertImg").enabled);
	}

	[Fact]
	public void TrailerCouplesOnlyWhenTheHitchTouchesThePlate () {
		Level (0);
		var trailer = O ("Trailer");
		// A hitch touching the ground must leave the trailer kinematic and unjoined.
		Do ("touch Hitch Yer");
		Assert.True (trailer.GetComponent<Rigidbody> ().isKinematic);
		Assert.Null (trailer.GetComponent<ConfigurableJoint> ().connectedBody);
		Do ("move Truck 0 0 50", "touch Hitch Plate");
		Assert.Same (O ("Truck").transform, trailer.transform.parent);
		// The trailer sits at the plate: truck z 50 minus 4.
		Assert.Equal (46f, trailer.transform.position.z);
		Assert.False (trailer.GetComponent<Rigidbody> ().isKinematic);
		Assert.Same (O ("Truck").GetComponent<Rigidbody> (), trailer.GetComponent<ConfigurableJoint> ().connectedBody);
		Assert.True (trailer.GetComponent<RCCTruckTrailer> ().enabled && O ("WheelColliders").activeSelf);
		Assert.Same (O ("WheelCamera").GetComponent<RCCWheelCamera> (), Object.FindObjectOfType<RCCCamManager> ().wheelCamera);
		// The TrailerOk object is gone once the touch's EndOfFrame has destroyed it.
		Assert.DoesNotContain (Engine.Objects, g => g.name == "TrailerOk");
		Assert.True (Object.FindObjectOfType<OyunYoneticisi> ().trailerBaglandiBL);
		Assert.True (O ("Hitch").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void TruckFallingOntoTheGroundReloadsTheLevel () {
		Level (2);
		var truck = O ("Truck");
		Do ("touch Yer Hitch");
		Assert.True (truck);
		// The truck is removed and the same scene is built again, so the old reference is false
		// while a new Truck exists.
		Do ("touch Yer Truck");
		Assert.False (truck);
		Assert.Equal ("sahne_2", Scene ());
		Assert.True (O ("Truck"));
	}

	[Fact]
	public void CameraButtonReachesTheCameraManagerAndNothingWithoutOne () {
		Level (0);
		Assert.Contains ("wheel camera", Logged (() => Do ("touch Hitch Plate", "RCCMobileButtons.ChangeCamera")));
		// Destroy only queues the camera; EndOfFrame removes it, and after that the button logs
		// nothing.
		Object.Destroy (O ("Main Camera"));
		Engine.EndOfFrame ();
		Assert.Equal ("", Logged (() => Do ("RCCMobileButtons.ChangeCamera")));
	}

	[Fact]
	public void TouchPedalRampsUpWhilePressedAndBackAfterRelease () {
		Level (0);
		var gas = O ("gasButton").GetComponent<RCCUIController> ();
		// A press ramps input to between 0.5 and 0.7 in 0.2 seconds and to 1 in 0.4; 0.34 seconds
		// after release it is back at 0.
		Do ("press gasButton", "wait 0.2");
		Assert.InRange (gas.input, 0.5f, 0.7f);
		Do ("wait 0.2");
		Assert.Equal (1f, gas.input);
		Do ("release gasButton", "wait 0.34");
		Assert.Equal (0f, gas.input);
	}
}

public class HelperTests : Play
{
	[Fact]
	public void NewAudioSourcePlaysAtTheParentAndGoesAfterItsClip () {
		var parent = new GameObject ("Engine");
		parent.transform.position = new Vector3 (1, 2, 3);
		var clip = AudioClip.Create ("horn", 22050, 1, 44100, false);
		// The clip lasts 22050 / 44100 = 0.5 seconds, so the source still exists after 0.4 seconds
		// and is gone after 0.6.
		var s = RCCCreateAudioSource.NewAudioSource (parent, "Horn", 5, 0.5f, clip, true, true, true);
		Assert.Equal ("Horn", s.name);
		Assert.Same (parent.transform, s.transform.parent);
		Assert.Equal ((1f, 2f, 3f), (s.transform.position.x, s.transform.position.y, s.transform.position.z));
		Assert.Equal ((5f, 0.5f, 1f, true), (s.minDistance, s.volume, s.spatialBlend, s.loop));
		Assert.Same (clip, s.clip);
		Assert.True (s.isPlaying);
		Engine.Run (0.4f);
		Assert.True (s);
		Engine.Run (0.2f);
		Assert.False (s);
		// With no clip the source is destroyed at the next EndOfFrame.
		var silent = RCCCreateAudioSource.NewAudioSource (parent, "Silent", 1, 1, null, false, false, true);
		Engine.EndOfFrame ();
		Assert.False (silent);
	}

	[Fact]
	public void TerrainMixIsTheCellsWeightsAndTheMainTextureTheStrongest () {
		var terrain = new GameObject ("Terrain").AddComponent<Terrain> ();
		// A 100 m terrain from -50 with a 2×2 map gives 50 m cells. Point (-25, 25) falls in z
		// cell 1 and x cell 0, whose weights are 0, 0.3 and 0.7.
		terrain.transform.position = new Vector3 (-50, 0, -50);
		terrain.terrainData = new TerrainData { size = new Vector3 (100, 10, 100) };
		var map = new float[2, 2, 3];
		map[1, 0, 1] = 0.3f;
		map[1, 0, 2] = 0.7f;
		map[0, 1, 1] = map[0, 1, 2] = 0.5f;
		terrain.terrainData.SetAlphamaps (0, 0, map);
		Assert.Equal (new[] { 0f, 0.3f, 0.7f }, TerrainSurface.GetTextureMix (new Vector3 (-25, 0, 25)));
		Assert.Equal (2, TerrainSurface.GetMainTexture (new Vector3 (-25, 0, 25)));
		// Layers 1 and 2 tie at 0.5, and the lower index is expected; all-zero weights give 0.
		Assert.Equal (1, TerrainSurface.GetMainTexture (new Vector3 (25, 0, -25)));
		Assert.Equal (0, TerrainSurface.GetMainTexture (new Vector3 (-25, 0, -25)));
	}
}

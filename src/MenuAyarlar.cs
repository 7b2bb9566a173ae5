/*
 * Drives a menu with three tabs (dikeyNo 0, 1, 2) whose shared panel pages sideways through four
 * pages indexed by yatayCarpan. All progress lives in PlayerPrefs: XP balance, owned trucks
 * ("arac0".."arac3"), the selected truck and the highest opened level. Every tab switch, page
 * move, purchase or selection rewrites the state and then calls KilitAc, which redraws lock
 * images, buy button, price label and XP text from that state. Level buttons store the chosen page
 * and slot in PlayerPrefs before loading the scene for that page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuAyarlar : MonoBehaviour 
{

	private int totalXP;

	public Text _totalXP;
	public GameObject Satis;
	public GameObject Kamyon;
	public GameObject Sahne;
	public GameObject PanelANA;
	public GameObject bolumlerAna;
	public GameObject BuyEkran;
	public GameObject BUY_ANA;
	public GameObject sagOk;
	public GameObject solOk;
	public GameObject drkSPR;
	public GameObject kumSaati;
	/// <summary>
	/// 0 for the Satis tab, 1 for Kamyon and 2 for Sahne; the truck UI in KilitAc only shows when
	/// this is 1.
	/// </summary>
	private int dikeyNo = 1;
	private int yatayCarpan;
	private int posX;
	private int artis;
	private int sonAcilanBolum;

	public Image LockImg;
	public Image KamyonLockImg;

	private int yatayNo;

	private int ilkVurus;
	public Text fiyatLBL;
	private int nerdeyiz;
	private int fark;
	private int kalan;

	string[] AraclarStr = { "arac0", "arac1", "arac2", "arac3"}; 
	bool[] araclarBl = new bool[4];
	bool[] bolumlerBl = new bool[16];

	public Image[] BolumImg = new Image[4];
	/// <summary>
	/// Indexed by page number, so the truck on page 0 costs nothing and needs no price label.
	/// </summary>
	int[] KamyonFiyat = new int[]{0, 2000, 5000, 9000 };



	void Start()
	{         
		Time.timeScale = 1; 

		// Must run before the XP text is read, because on first launch it wipes PlayerPrefs and
		// seeds the starting balance.
		IlkVurus ();
		_totalXP.text = TotalXP ().ToString ("#,0");
		// Negative reference width, so page n sits at n times this offset; with a 1920-wide
		// reference, page 2 is at -3840.
		artis = -(int)GetComponent<CanvasScaler>().referenceResolution.x;
		KilitAc (); 
		Debug.Log (PlayerPrefs.GetInt ("secilenKamyon"));

	}

	void IlkVurus(){


		sonAcilanBolum = PlayerPrefs.GetInt ("sonAcilanBolum", 0);
		// Read once at start; the +1 means the saved value 0 still opens one level.
		sonAcilanBolum++;

		ilkVurus = PlayerPrefs.GetInt ("ilkVurus");

		if (ilkVurus == 0) {

			PlayerPrefs.DeleteAll ();

			PlayerPrefs.SetInt ("ilkVurus", 1);
			PlayerPrefs.SetInt ("secilenKamyon", 0);
			PlayerPrefs.SetInt ("totalXP", 1000);

			PlayerPrefs.SetInt ("arac0", 1);
			PlayerPrefs.SetInt ("arac1", 0);
			PlayerPrefs.SetInt ("arac2", 0);
			PlayerPrefs.SetInt ("arac3", 0);
			PlayerPrefs.SetInt ("sonAcilanBolum", 0);

				
		} 

	}

	void KilitAc(){
	
		// Counts how many of the current page's four levels are open. Example: sonAcilanBolum 6 on
		// page 1 gives nerdeyiz 8 and fark -2, so kalan is 2. On page 0, fark is 2, so kalan is 4.
		// On page 2, fark is -6, so kalan is 0.
		nerdeyiz = (yatayCarpan + 1) * 4;
		fark = sonAcilanBolum - nerdeyiz;

		for (int i = 0; i < 4; i++) {

			BolumImg [i].enabled = true;

		}


		if (fark >= 0) {

			kalan = 4;


		} else if (fark < -4) {

			kalan = 0;

		} else {

			kalan = 4 + fark;

		}
			

		// Lock images start enabled and only the first kalan are hidden, so open levels always
		// fill the page from the left.
		for (int j = 0; j < kalan; j++) {


			BolumImg [j].enabled = false;


		}


		if (dikeyNo == 1) {

			BUY_ANA.SetActive (true);

		} else {
			BUY_ANA.SetActive (false);


		}

		int aracAlinmis = PlayerPrefs.GetInt ("arac" + yatayCarpan);

		// Buy button shows only on the truck tab for an unowned truck the balance can cover.
		if (aracAlinmis == 0 && dikeyNo == 1 && TotalXP () >= KamyonFiyat [yatayCarpan]) {

			BUY_ANA.SetActive (true);
		} else {

			BUY_ANA.SetActive (false);
		}






		if (yatayCarpan > 0) {

			fiyatLBL.text = KamyonFiyat [yatayCarpan].ToString ("#,0") + " xP";
		} else {
			fiyatLBL.text = string.Empty;
		}






		// The drkSPR marker shows only on the page of the owned, currently selected truck.
		if (dikeyNo == 1 && PlayerPrefs.GetInt ("secilenKamyon") == yatayCarpan && aracAlinmis == 1) {

			drkSPR.SetActive (true);

		} else {
			drkSPR.SetActive (false);
		}



		_totalXP.text = TotalXP ().ToString ("#,0");




	}

	public void KamyonSec(int no){

		int prefNo = PlayerPrefs.GetInt ("arac" + no);


		if (prefNo == 1) {

			// Does nothing unless truck no is owned; stores the current page index as the
			// selection.
			PlayerPrefs.SetInt ("secilenKamyon", yatayCarpan);

			KilitAc ();

		}
	}

	void GetPref(){

		for (int i = 0; i < 4; i++) {

			// Any stored value other than 1, including a missing key, counts as not owned.
			if (PlayerPrefs.GetInt (AraclarStr [i]) == 1) {
				araclarBl [i] = true;
			} else {
				araclarBl [i] = false;
			}
		}


	}



	public void BuyEkranAc(){


		if (TotalXP() >= KamyonFiyat [yatayCarpan]) {
			
			
			BuyEkran.SetActive (true);

		}
	

	}

	public void SatisYes(){


		// Price is checked again before deducting, so this path cannot drive the balance negative.
		if (TotalXP () >= KamyonFiyat [yatayCarpan]) {

			PlayerPrefs.SetInt("arac"+yatayCarpan.ToString(), 1);
			PlayerPrefs.SetInt ("totalXP", TotalXP () - KamyonFiyat [yatayCarpan]);
		}

		PlayerPrefs.SetInt ("secilenKamyon", yatayCarpan);
		BuyEkran.SetActive (false);
		KilitAc ();


	}

	public void SatisNo(){

		BuyEkran.SetActive (false);

	}

	int TotalXP(){

		// Falls back to 1000 when no balance is stored, and caches the value in totalXP.
		totalXP = PlayerPrefs.GetInt ("totalXP", 1000);
		return totalXP;

	}

	public void SatisBTN(){

		// Every tab starts back on page 0 so KilitAc reads the first page.
		PanelAnaSifir ();

		Kamyon.SetActive (false);
		Satis.SetActive (true);
		Sahne.SetActive (false);
		bolumlerAna.SetActive (false);

		sagOk.SetActive (false);
		solOk.SetActive (false);

 
		dikeyNo = 0;
		KilitAc ();
	
	}

	public void KamyonBTN(){

		PanelAnaSifir ();

		Kamyon.SetActive (true);
		Satis.SetActive (false);
		Sahne.SetActive (false);
		bolumlerAna.SetActive (false);

		sagOk.SetActive (true);
		solOk.SetActive (true);

		dikeyNo = 1;
		KilitAc ();

	}

	public void SahneBTN(){

		PanelAnaSifir ();

		Kamyon.SetActive (false);
		Satis.SetActive (false);
		Sahne.SetActive (true);
		bolumlerAna.SetActive (true);

		sagOk.SetActive (true);
		solOk.SetActive (true);

		dikeyNo = 2;
		KilitAc ();

	}


	void PanelAnaSifir(){

		yatayCarpan = 0;
		PanelANA.transform.localPosition = new Vector3 (0, 0, 0);

	}

	public void sagaKayBTN(){

		// Pages are clamped to 0..3 to match the four truck prices and lock images.
		if (yatayCarpan < 3) {
			yatayCarpan++;

			posX = yatayCarpan * artis;
			PanelANA.transform.localPosition = new Vector3(posX, 0, 0);


		}

		KilitAc ();


	}

	public void SolaKayBTN(){

		if (yatayCarpan > 0) {
			yatayCarpan--;

			posX = yatayCarpan * artis;
			PanelANA.transform.localPosition = new Vector3(posX, 0, 0);

		}

		KilitAc ();

	}


	public void BolumAc_0(){

		// Slot n opens only when kalan exceeds n; the game scene is picked by page, and the slot
		// goes to PlayerPrefs for it to read.
		if (kalan >= 1) {

			kumSaati.SetActive (true);
			PlayerPrefs.SetInt ("secilenSahne", yatayCarpan);
			PlayerPrefs.SetInt ("secilenBolum", 0);
			SceneManager.LoadScene ("sahne_" + yatayCarpan.ToString ());
		}
	}

	public void BolumAc_1(){


		if (kalan >= 2) {
			

			kumSaati.SetActive (true);
			PlayerPrefs.SetInt ("secilenSahne", yatayCarpan);
			PlayerPrefs.SetInt ("secilenBolum", 1);
			SceneManager.LoadScene ("sahne_" + yatayCarpan.ToString ());
		}

	}

	public void BolumAc_2(){


		if (kalan >= 3) {

			kumSaati.SetActive (true);
			PlayerPrefs.SetInt ("secilenSahne", yatayCarpan);
			PlayerPrefs.SetInt ("secilenBolum", 2);
			SceneManager.LoadScene ("sahne_" + yatayCarpan.ToString ());
		}

	
	}

	public void BolumAc_3(){


		if (kalan >= 4) {

			kumSaati.SetActive (true);
			PlayerPrefs.SetInt ("secilenSahne", yatayCarpan);
			PlayerPrefs.SetInt ("secilenBolum", 3);
			SceneManager.LoadScene ("sahne_" + yatayCarpan.ToString ());
		}


	}



}

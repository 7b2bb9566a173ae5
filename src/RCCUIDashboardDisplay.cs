/*
 * Drives the vehicle dashboard using coroutines started in Start. They refresh speed, RPM and gear
 * every 0.04 s and the remaining distance every 0.1 s, and add to a running distance total in
 * PlayerPrefs every second. A one-second countdown drains maviBar, and each collision reported
 * through CarpmaSayaci drains yesilBar. When either runs out, the loss menu opens through
 * OyunYoneticisi. The limits for each level come from toplamSure and toplamCarpma, using the saved
 * secilenSahne as the index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

// Class needed for dashboard to operate.
[RequireComponent(typeof(RCCDashboardInputs))]

// All dashboards extends RCCUIDashboardDisplay because of dashboard elements like KMH, RPM, Gear.
public class RCCUIDashboardDisplay : MonoBehaviour {
    RCCDashboardInputs inputs;

	public Text RPMLabel; 
	public Text KMHLabel;
	public Text GearLabel;
	public Text TotalKMLabel;
	public Text KalanKMLabel;

    public Image yesilBar;
    public Image maviBar;

    public Text yesilTXT;
    public Text maviTXT;

    private Transform varisNoktasi;
    private Transform kamyon;

    MesafeCollider _MesafeCollider;

    int ilkKM;

    int topSureAta;
    int topCarpmaAta;

    /// <summary>
    /// These two tables run in parallel: secilenSahne picks the same index in both, so it has to be
    /// between 0 and 3.
    /// </summary>
    int[] toplamCarpma = new int[] { 10, 9, 8 ,5}; 
    int[] toplamSure = new int[] { 250, 230, 210, 180};
    int secilenSahne;

    bool carpBL;

    float bekle;

    void Start () {
        VarisNoktasiBul();
        bekle = 0.2f;
        inputs = GetComponent <RCCDashboardInputs>();
        // Each coroutine waits before its first read, so the values assigned below are ready by
        // the time they are used.
        StartCoroutine ("LateDisplay");
		StartCoroutine ("TotalKMHDisplay");
        StartCoroutine("ZamanSayaci");
        StartCoroutine("KalanKMHDisplay");

        ilkKM = PlayerPrefs.GetInt("TotalKM", 0);
        secilenSahne = PlayerPrefs.GetInt("secilenSahne",0);
        topSureAta = toplamSure[secilenSahne];
        topCarpmaAta = toplamCarpma[secilenSahne];

        yesilTXT.text = "100";
        maviTXT.text = topSureAta.ToString();

        _MesafeCollider = GameObject.FindGameObjectWithTag("plate").GetComponent<MesafeCollider>();
    }

    IEnumerator KalanKMHDisplay() {
        while(true) {
           
            yield return new WaitForSeconds (0.1f);
            KalanKMLabel.text = _MesafeCollider.toplamMesafe.ToString() + " M";
        }
    }

    IEnumerator LateDisplay() {
		while(true) {
			yield return new WaitForSeconds(.04f);
			RPMLabel.text = inputs.RPM.ToString("0");
			KMHLabel.text = inputs.KMH.ToString("0");
			// Gear 0 shows as 1, and any negative gear shows R.
			GearLabel.text = inputs.Gear >= 0 ? (inputs.Gear + 1).ToString("0") : "R";
		}
	}

	IEnumerator TotalKMHDisplay() {
		while(true) {
			yield return new WaitForSeconds (1f);
            ilkKM = PlayerPrefs.GetInt("TotalKM",0);

            // Adds the current speed reading once per second, so 50 km/h adds 50. The label shows
            // the total divided by 1000, using integer division.
            int totalKM = ilkKM + (int)inputs.KMH;
			TotalKMLabel.text = (totalKM / 1000).ToString();

			PlayerPrefs.SetInt ("TotalKM", totalKM);
		}
	}

    IEnumerator ZamanSayaci() {
        while(true) {
            yield return new WaitForSeconds(1f);
            topSureAta -= 1;
            // At level 0, after 125 ticks the bar fill is 125/250 = 0.5.
            maviBar.fillAmount = (float)topSureAta / toplamSure[secilenSahne];

            // Below 50 seconds left, a new blink starts on every tick.
            if(topSureAta < 50) {
                StartCoroutine(UyariYanSonIE(maviBar));
            }
            maviTXT.text = topSureAta.ToString();

            if(topSureAta <= 1) {
               GameObject.FindGameObjectWithTag("Yonetici").GetComponent<OyunYoneticisi>().KayipAcMenu();
            }
        }
    }
    public void CarpmaSayaci() {
        StartCoroutine("CarpmaIE");
    }

    IEnumerator CarpmaIE()
    {
        // carpBL ignores further hits for 6 × bekle = 1.2 s, so one crash counts only once.
        if(!carpBL) {
            carpBL = true;
            topCarpmaAta -= 1;
            yesilBar.fillAmount = (float)topCarpmaAta / toplamCarpma[secilenSahne];
            // Health as a percentage: at level 0, which allows 10 hits, one hit leaves 9/10, which
            // is 90.
            int aracDurum = (int)(100 * ((float)topCarpmaAta / toplamCarpma[secilenSahne]));
            yesilTXT.text = aracDurum.ToString();

            StartCoroutine(UyariYanSonIE(yesilBar));
            yield return new WaitForSeconds(6 * bekle);
            carpBL = false;
            Debug.Log(aracDurum);
            // With these tables, this only happens once no hits are left, and only after the 1.2 s
            // wait.
            if(aracDurum <= 5) {
                GameObject.FindGameObjectWithTag("Yonetici").GetComponent<OyunYoneticisi>().KayipAcMenu();
            }
        }
    }

    /// <summary>
    /// Switches the image off and on three times, bekle seconds apart, and leaves it enabled.
    /// </summary>
    IEnumerator UyariYanSonIE(Image _image) {
        yield return new WaitForSeconds(bekle);
        _image.enabled = false;
        yield return new WaitForSeconds(bekle);
        _image.enabled = true;
        yield return new WaitForSeconds(bekle);
        _image.enabled = false;
        yield return new WaitForSeconds(bekle);
        _image.enabled = true;
        yield return new WaitForSeconds(bekle);
        _image.enabled = false;
        yield return new WaitForSeconds(bekle);
        _image.enabled = true;
    }

    void VarisNoktasiBul() {
        kamyon = GameObject.FindGameObjectWithTag("Truck_tag").transform;
        varisNoktasi = GameObject.FindGameObjectWithTag("VarisOk").transform;
    }
}

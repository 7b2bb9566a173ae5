/*
 * Shows a win or fail result: a win picks a random XP award, shows it with the star image and
 * saves it added to the total loaded from PlayerPrefs in Start; a fail shows a message with the
 * alert image.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class MessageBox : MonoBehaviour {

	public Image _topImage;
	public Image _alertImg; 
	public Image _starImg;
	public Text _info;
	public GameObject _popUp;
    private int _totalXP;

	// Use this for initialization
	void Start () 
	{
		// Uses 1000 when no total has been saved yet.
		_totalXP = PlayerPrefs.GetInt("totalXP", 1000);
	}
	
	void Update () 
	{	

	}

    public void Basardin()
    {

        // Integer Random.Range excludes the maximum, so the award is 500 to 999.
        int xp = Random.Range(500, 1000);

        _info.text = xp + " XP";        
        _starImg.enabled = true;
        _alertImg.enabled = false;
        // Adds to the total read in Start, e.g. 1000 + 700 saves 1700.
        PlayerPrefs.SetInt("totalXP", _totalXP + xp);
    }

    public void Basaramadin()
    {

        _info.text = "You Failed";
        _alertImg.enabled = true;
        _starImg.enabled = false;
    }
	private void popUpClose()
	{
		_popUp.GetComponent<Animation>().Play("popupOpen");
	}
	private void popUpOpen()
	{
		
		_popUp.GetComponent<Animation>().Play("popupClose");						
	}

}

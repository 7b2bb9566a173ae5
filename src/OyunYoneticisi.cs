using UnityEngine;

/// <summary>
/// The level's manager, on the object tagged "Yonetici".
/// </summary>
public class OyunYoneticisi : MonoBehaviour {

	public bool trailerBaglandiBL;
	public GameObject kayipPanel;
	public MessageBox _MessageBox;

	/// <summary>
	/// Shows the loss panel and stops game time; MenuAyarlar.Start sets it back to 1.
	/// </summary>
	public void KayipAcMenu () {

		kayipPanel.SetActive (true);
		_MessageBox.Basaramadin ();
		Time.timeScale = 0;

	}
}

/*
 * Holds the touch-control button objects and passes a camera change to the scene's RCCCamManager,
 * if one exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RCCMobileButtons : MonoBehaviour {

	public GameObject gasButton;
	public GameObject brakeButton;
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject handbrakeButton;
	public GameObject boostButton;

	public void ChangeCamera(){

		if (FindObjectOfType<RCCCamManager> ())
			FindObjectOfType<RCCCamManager> ().ChangeCamera ();

	}

}

/*
 * Turns holding down a UI element into a smooth 0–1 value that rises while pressed and falls after
 * release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RCCUIController : MonoBehaviour , IPointerDownHandler , IPointerUpHandler{

	public float input;
	private bool pressing;
	public float sensitivity = 3f;

	public void OnPointerDown (PointerEventData eventData) {
		pressing = true;

	}

	public void OnPointerUp (PointerEventData eventData) {
		pressing = false;
	}

	void Update () {

		// At sensitivity 3, going from 0 to 1 takes about a third of a second.
		if (pressing)
			input += Time.deltaTime * sensitivity;
		else 
			input -= Time.deltaTime * sensitivity;
		
		if (input < 0f)
			input = 0f;

		if (input > 1f)
			input = 1f;


	}

}

/*
 * Holds the parent trailer body kinematic and unjointed until this trigger meets a collider named
 * Plate. It then moves the trailer onto the plate, parents it under the plate's parent and joints
 * it to that parent's Rigidbody. It also enables the trailer script and wheels, hands the main
 * camera this wheel camera, destroys TrailerOk, flags OyunYoneticisi and plays a sound.
 */
using UnityEngine;
using System.Collections;

public class TrailerBagla : MonoBehaviour {
	public RCCWheelCamera _RCCWheelCamera;
	
	private Transform _parent;
	public Transform _WheelColliders;

	public RCCTruckTrailer _RCCTruckTrailer;
	// Use this for initialization
	void Start () {
		_parent = transform.parent;
		
		// Kinematic with no connected body keeps the trailer still before hitching.
		transform.parent.GetComponent<Rigidbody>().isKinematic = true;
		_parent.GetComponent<ConfigurableJoint>().connectedBody = null;
		
		
		
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	void OnTriggerEnter(Collider carpan){
		if(carpan.name =="Plate"){
		transform.parent.position = carpan.transform.position;
		transform.parent.parent = carpan.transform.parent;
		_RCCTruckTrailer.enabled = true;
		_WheelColliders.gameObject.SetActive(true);
		transform.parent.GetComponent<Rigidbody>().isKinematic = false;
		
		
		// _parent, cached in Start, is the same transform re-parented above.
		_parent.GetComponent<ConfigurableJoint>().connectedBody = carpan.transform.parent.GetComponent<Rigidbody>();
		
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCamManager>().wheelCamera = _RCCWheelCamera;
		
		
		Destroy (GameObject.FindGameObjectWithTag ("TrailerOk"));
		
		GameObject.FindGameObjectWithTag("Yonetici").GetComponent<OyunYoneticisi>().trailerBaglandiBL=true;
		
		AudioSource kaynak = GetComponent<AudioSource>();
		
		kaynak.Play();
		}
	}
	IEnumerator Dene (){
		while (true){
			
			yield return new WaitForSeconds (1);
		Transform hedef	 = GameObject.FindGameObjectWithTag("VarisOk").transform;
		
		
		GetComponent<NavMeshAgent>().destination = hedef.position;
		
		Debug.Log(GetComponent<NavMeshAgent>().remainingDistance);
		}
	}
}

using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class Satinalma : MonoBehaviour
{ 
	int totalXp;
	int eklenecekXp;

	#region IAP ProductIds

	string[] iosProductIds = new string[] 
		{ 
			"longvehicle_0",  
			"longvehicle_1",  
		};
		
	string[] androidSkus = new string[] 
		{ 
			"longvehicle_0", 
			"longvehicle_1", 
		};


	#endregion


	static Action<List<IAPProduct>> al;

	void Awake()
	{ 

	}

	void Start()
	{   
		// start off by initializing IAP with our public key
		string publicKey = @"YOUR_GOOGLE_PLAY_PUBLIC_KEY";
			IAP.init( publicKey );


		IAP.requestProductData( iosProductIds, androidSkus, productList =>
		{    
			Debug.Log( "Product list received" );
		} );

	} 



	public void SatinalBtn0(){

		Satinal (0); 
	}



	public void SatinalBtn1(){

		Satinal (1); 
	}

	public void Satinal(int sira){

		 
		Debug.Log (sira);

		// For any sira other than 0 or 1, the id stays empty.
		string productId = string.Empty;

		if (sira == 0) {
			productId = "longvehicle_0"; 
		}

		if (sira == 1) {
			productId = "longvehicle_1"; 
		}
			



		// when a purchase completes you will be informed if it succeeded or failed via what is essentially a callback
		IAP.purchaseConsumableProduct( productId, didSucceed =>
		{
			// The reward is chosen by product: 5000 or 10000 XP. It is credited only when
			// didSucceed is true.
			if (productId == "longvehicle_0") {
				eklenecekXp = 5000; 
			}

			if (productId == "longvehicle_1") {
				eklenecekXp = 10000; 
			}



			if(didSucceed){

				totalXp = PlayerPrefs.GetInt ("totalXP", 1000);
				totalXp = totalXp + eklenecekXp;

				PlayerPrefs.SetInt ("totalXP",totalXp);

			}



		});
	
	}


}

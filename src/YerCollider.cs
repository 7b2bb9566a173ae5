using UnityEngine;
using UnityEngine.SceneManagement;

public class YerCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter( Collider _carpan ){
		
		// The active scene is read on every touch, but only a "Truck_tag" collider reloads it.
		Scene aktifSahne = SceneManager.GetActiveScene();
		
		if(_carpan.tag=="Truck_tag"){


		// Reloads the current level by name.
		SceneManager.LoadScene(aktifSahne.name);

		}
	}
}

using UnityEngine;

public class RCCCreateAudioSource : MonoBehaviour {

	/// <summary>
	/// Creates a child GameObject at go's position and rotation, holding a fully 3D AudioSource,
	/// and returns that source.
	/// </summary>
	public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished) {

		//sound source GameObject
		GameObject soundGameOne = new GameObject(audioName); 
		soundGameOne.transform.position = go.transform.position; 
		soundGameOne.transform.rotation = go.transform.rotation; 
		soundGameOne.transform.parent = go.transform; 

		//add sounds
		soundGameOne.AddComponent<AudioSource>(); 
		soundGameOne.GetComponent<AudioSource> ().minDistance = minDistance; 
		soundGameOne.GetComponent<AudioSource> ().volume = volume; 
		soundGameOne.GetComponent<AudioSource> ().clip = audioClip; 
		soundGameOne.GetComponent<AudioSource> ().loop = loop; 
		soundGameOne.GetComponent<AudioSource> ().spatialBlend = 1f; 

		if (playNow) {
			//play first sound
			soundGameOne.GetComponent<AudioSource> ().Play (); 
		}

		//destroy after finished
		if (destroyAfterFinished) {

			// With no clip there is no length to wait for, so the object is destroyed right away
			// and the returned source goes with it.
			if(audioClip)
			Object.Destroy (soundGameOne, audioClip.length);
			else
			Object.Destroy (soundGameOne);

		}

		soundGameOne.transform.SetParent (go.transform);
		return soundGameOne.GetComponent<AudioSource> ();

	}

}

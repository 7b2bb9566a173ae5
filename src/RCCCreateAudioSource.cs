/*
 * Creates a child object on another GameObject, matching its position and rotation, and adds a
 * fully 3D AudioSource set up from the arguments. It can start playback and schedule its own
 * removal, and returns the new source.
 */
using UnityEngine;

public class RCCCreateAudioSource : MonoBehaviour {

	public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished) {

		//sound source GameObject
		GameObject soundObject = new GameObject(audioName); 
		soundObject.transform.position = go.transform.position; 
		soundObject.transform.rotation = go.transform.rotation; 
		soundObject.transform.parent = go.transform; 

		//add sounds
		soundObject.AddComponent<AudioSource>(); 
		soundObject.GetComponent<AudioSource> ().minDistance = minDistance; 
		soundObject.GetComponent<AudioSource> ().volume = volume; 
		soundObject.GetComponent<AudioSource> ().clip = audioClip; 
		soundObject.GetComponent<AudioSource> ().loop = loop; 
		// A spatialBlend of 1 makes the sound fully 3D, so minDistance controls how it fades with
		// distance.
		soundObject.GetComponent<AudioSource> ().spatialBlend = 1f; 

		if (playNow) {
			//play first sound
			soundObject.GetComponent<AudioSource> ().Play (); 
		}

		//destroy after finished
		if (destroyAfterFinished) {

			// With a clip, removal waits for the clip's length so the sound can finish; without
			// one, the object is removed at once.
			if(audioClip)
			Object.Destroy (soundObject, audioClip.length);
			else
			Object.Destroy (soundObject);

		}

		soundObject.transform.SetParent (go.transform);
		return soundObject.GetComponent<AudioSource> ();

	}

}

/*
 * Sets up the beach jungle ambience once in Awake. It plays the clip under the transition's Sound
 * object and moves that copy 20 units behind the transition. It then plays a second copy nested
 * inside the first, and both copies get a 5-unit minimum distance.
 */
using UnityEngine;

public class BeachControl : MonoBehaviour {
	public AudioClip jungleSound;

	private GameObject transitionGO;
	private GameObject soundGO;

	void Awake(){
		transitionGO = GameObject.Find ("World/Beach/Transition/Sound");
		AudioManager.Play (jungleSound, transitionGO.transform, true, false, "Beach");

		soundGO = GameObject.Find ("World/Beach/Transition/Sound/" + AudioManager.GetSoundGOName (jungleSound));
		soundGO.audio.minDistance = 5.0f;
		soundGO.transform.position -= transitionGO.transform.forward * 20;
		
		AudioManager.Play (jungleSound, soundGO.transform, true, false, "Ocean");
		soundGO = GameObject.Find ("World/Beach/Transition/Sound/" + AudioManager.GetSoundGOName (jungleSound) + "/" + AudioManager.GetSoundGOName (jungleSound));
		soundGO.audio.minDistance = 5.0f;
	}

}

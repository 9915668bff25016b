/*
 * Steps a state machine. At state 0, the entry dialogue plays and the player freezes once within
 * 10 units of Radio Station. State 1 unfreezes when that dialogue ends. At state 2, an interaction
 * plays the not-working line and freezes the player. State 3 unfreezes when that line ends, grants
 * the Fence keycard and removes StationRadio. State 4 is final.
 */
using UnityEngine;

public class RadioStationControl : MonoBehaviour {
	private InteractionController InteractionControllerScript;
	private CharacterControl CharacterControlScript;
	public AudioClip enterRadioStation;
	public AudioClip computerNotWorking;
	private GameObject PlayerGO;
	private GameObject GO;
	private int state;

	void Awake(){
		InteractionControllerScript = GameObject.Find ("Character/Interaction").GetComponent<InteractionController> ();
		CharacterControlScript = GameObject.Find ("Character").GetComponent<CharacterControl> ();
		PlayerGO = GameObject.Find ("Character");
	}
	
	void Update () {
		// Runs whenever CheckInteractions returns false below state 3, and each call advances
		// state by one.
		if (!InteractionControllerScript.CheckInteractions ("StationRadio") && state < 3) {
			TakeKeyCard();		
		}
		if(state == 0){
			if(Vector3.Distance(GameObject.Find("Radio Station").transform.position, PlayerGO.transform.position) < 10.0f){
				AudioManager.Play(enterRadioStation,PlayerGO.transform,0.5f,false,"Dialogue");
				CharacterControlScript.FrezeCharacter("RadioStation");
				state++;
			}
		}else if(state == 1 && GameObject.Find(AudioManager.GetSoundGOName(enterRadioStation)) == null){
			CharacterControlScript.UnFrezeCharacter("RadioStation");
			state ++;
		}else if(state == 3 && GameObject.Find(AudioManager.GetSoundGOName(computerNotWorking)) == null){
			CharacterControlScript.UnFrezeCharacter("RadioStationKeyCard");
			CharacterControlScript.GotKeyCard("Fence");
			Destroy(GameObject.Find("StationRadio"));
			state++;		
		}
	}

	void TakeKeyCard(){
		CharacterControlScript.FrezeCharacter ("RadioStationKeyCard");
		AudioManager.Play (computerNotWorking, PlayerGO.transform, 0.25f, false,"Dialogue");
		state++;		
	}
}

/*
 * Handles the shed. Interacting with the table enables the shotgun, plays the radio turn-off and
 * dialogue clips, freezes the player and destroys the radio. The Audio freeze lifts once the
 * player has no child named after the dialogue clip. Inside the shed, creaking clips play at
 * random gaps of 10 to 20 seconds.
 */
using UnityEngine;

public class ShedControl : MonoBehaviour {
	private CheckCollision CheckCollisionScript;
	private InteractionController InteractionControllerScript;
	private ShotgunScript shotgun;
	private CharacterControl controls;
	private GameObject PlayerGO;
	private GameObject RadioGO;
	public AudioClip turnOffRadioSound;
	public AudioClip InteractWithRadio;
	public AudioClip[] creakingSounds;
	private int i;
	private float lastTime;

	void Awake(){
		shotgun = GameObject.Find ("Main Camera").GetComponent<ShotgunScript> ();
		CheckCollisionScript = GameObject.Find ("Character/charfeets").GetComponent<CheckCollision> ();
		InteractionControllerScript = GameObject.Find ("Character/Interaction").GetComponent<InteractionController> ();
		controls = GameObject.Find ("Character").GetComponent<CharacterControl>();
		PlayerGO = GameObject.Find ("Character");
		RadioGO = GameObject.Find ("Shed/Inside/Table/Radio");
		AudioManager.AddAngleCalculator (RadioGO);
	}
	
	void Update () {
		// Destroying RadioGO makes it compare equal to null afterwards, so this runs once.
		if (RadioGO != null && !InteractionControllerScript.CheckInteractions ("Table")) {
			TurnOffRadio();		
		}
		if (CheckCollisionScript.GetLocation () == "Shed") {
			PlayCreakingSounds();	
		} else {
			lastTime = 0;		
		}
		if (PlayerGO.transform.FindChild("Audio: " + InteractWithRadio.name) == false) {
			controls.UnFrezeCharacter("Audio");			
		}
	}

	void TurnOffRadio(){
		shotgun.equipshotgun = true;
		if (GameObject.Find (AudioManager.GetSoundGOName (turnOffRadioSound)) == null) {
			AudioManager.Play (turnOffRadioSound, RadioGO.transform.position, true);
		}
		controls.FrezeCharacter ("Audio");
		if (GameObject.Find (AudioManager.GetSoundGOName (InteractWithRadio)) == null) {
			AudioManager.Play (InteractWithRadio, PlayerGO.transform, false, "Dialogue");		
		}
		Destroy (RadioGO);
	}

	/// <summary>
	/// A lastTime of 0 means no creak is scheduled, and it is reset on leaving the shed. A creak
	/// waits until neither of the first two clips is playing, so at least two are needed. i
	/// advances before playing, so with three clips the order is 1, 2, 0, 1.
	/// </summary>
	void PlayCreakingSounds(){
		if (lastTime == 0) {
			lastTime = Time.time + Random.Range(10f,20f);		
		}else if(lastTime < Time.time && GameObject.Find(AudioManager.GetSoundGOName(creakingSounds[0])) == null && GameObject.Find(AudioManager.GetSoundGOName(creakingSounds[1])) == null) {
			if(i == creakingSounds.Length - 1){
				i = 0;		
			}else{
				i++;			
			}
			AudioManager.Play(creakingSounds[i],PlayerGO.transform,0.5f,false);
			lastTime = Time.time + Random.Range(10f,20f);
		}
	}
}

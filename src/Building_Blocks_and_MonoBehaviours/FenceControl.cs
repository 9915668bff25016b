/*
 * Controls the fence. Each frame the fence sound object follows the player's z. Touching the
 * trigger either opens the fence at stage 4 or later, or shocks the player back with an 80-point
 * health loss and a freeze that lasts until the shock clip ends. Once open, EndScene plays the
 * opening sound, then the ending dialogue, then end music. Ninety seconds after the music starts,
 * the stage is set to 6.
 */
using UnityEngine;

public class FenceControl : MonoBehaviour {
	private CharacterControl CharacterControlScript;
	private CheckCollision CheckCollisionScript;
	private LifeControl LifeControlScript;
	private GameObject PlayerGO;
	private GameObject SoundGO;
	private GameObject TriggerGO;
	public AudioClip fenceOpen;
	public AudioClip electrocute;
	public AudioClip keycardScanner;
	public AudioClip davidEnding;
	public AudioClip accessGranted;
	public AudioClip accessDenied;
	public AudioClip endMusic;
	private bool fenceLocked = true;
	private Vector3 soundEmitingPoint;
	private bool playOnce;
	private float timeEnded = -1;

	void Awake(){
		CharacterControlScript = GameObject.Find ("Character").GetComponent<CharacterControl> ();
		CheckCollisionScript = GameObject.Find ("Character/charfeets").GetComponent<CheckCollision> ();
		LifeControlScript = GameObject.Find ("Character/Main Camera").GetComponent<LifeControl> ();
		PlayerGO = GameObject.Find ("Character");
		SoundGO = GameObject.Find ("Fence/Sounds");
		TriggerGO = GameObject.Find ("Fence/Trigger");
	}

	void Update () {
		SoundGO.transform.position = new Vector3 (SoundGO.transform.position.x,SoundGO.transform.position.y,PlayerGO.transform.position.z);
		// The denied and granted clips play 10 units along +x from the tracked sound point.
		soundEmitingPoint = new Vector3 (SoundGO.transform.position.x + 10, SoundGO.transform.position.y, SoundGO.transform.position.z);
		if (!fenceLocked) {
			EndScene();		
		}
		if (CheckCollisionScript.CollisionWith (TriggerGO) && fenceLocked && CharacterControlScript.CheckStage() >= 4) {
			OpenFence();		
		} else if (CheckCollisionScript.CollisionWith (TriggerGO) && fenceLocked && CharacterControlScript.CheckArray("Electrocute") == -1) {
			LifeControlScript.changeHealth (-80, "Fence");
			PlayerGO.transform.position = PlayerGO.transform.position + TriggerGO.transform.right * 3.0f;
			AudioManager.Play (electrocute, PlayerGO.transform, false);
			CharacterControlScript.FrezeCharacter("Electrocute");
			AudioManager.Play (accessDenied, soundEmitingPoint, true);
		} else if(CharacterControlScript.CheckArray("Electrocute") != -1 && GameObject.Find(AudioManager.GetSoundGOName(electrocute)) == null) {
			CharacterControlScript.UnFrezeCharacter("Electrocute");
		}
		if (timeEnded != -1 && timeEnded + 90 < Time.time) {
			CharacterControlScript.SetStage (6);		
		}
	}

	void OpenFence(){
		fenceLocked = false;
		CharacterControlScript.FrezeCharacter ("Ending");
		AudioManager.Play (accessGranted, soundEmitingPoint, true);
	}

	void EndScene(){
		// Each step waits for the previous clip's object to disappear. Looping fence sounds switch
		// once to the non-looping open clip; clearing loop keeps them from restarting. The
		// dialogue starts after that clip stops, and timeEnded is recorded only once.
		if (GameObject.Find (AudioManager.GetSoundGOName (accessGranted)) == null) {
			foreach(Transform sound in SoundGO.transform){
				if(sound.audio.loop){
					sound.audio.clip = fenceOpen;
					sound.audio.loop = false;
					sound.audio.Play();
				}
			}
			AudioSource fence = transform.FindChild("Sounds").transform.FindChild("Sound").audio;
			if(!playOnce && !fence.isPlaying && fence.clip == fenceOpen){
				AudioManager.Play(davidEnding,PlayerGO.transform,1.0f,false,"Dialogue");
				playOnce = true;
			}else if(!fence.isPlaying && GameObject.Find(AudioManager.GetSoundGOName(davidEnding)) == null && timeEnded == -1){
				timeEnded = Time.time;
				AudioManager.Play(endMusic,PlayerGO.transform,1.0f,false,false,"Music");
			}
		}
	}
}

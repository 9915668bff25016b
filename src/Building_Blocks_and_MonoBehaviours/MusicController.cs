/*
 * Fades battle music in when the nearest child of Velicoraptors is within 25 units, the stage is
 * below 6 and the player is not on the shed or radio station floor. Otherwise the music fades out.
 * distance stays -1 when no such object exists.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {
	private CheckCollision CheckCollisionScript;
	private CharacterControl CharacterControlScript;
	public AudioClip battleMusic;
	private Transform Player;
	private GameObject musicGO;
	private float fade;
	private float distance;
	
	void Awake(){
		CheckCollisionScript = GameObject.Find ("Character/charfeets").GetComponent<CheckCollision> ();
		CharacterControlScript = GameObject.Find ("Character").GetComponent<CharacterControl> ();
		Player =GameObject.Find ("Character").transform; 
	}

	void Update () {
		distance = -1;
		if (GameObject.Find ("Velicoraptors") != null) {
			foreach (Transform velociraptor in GameObject.Find("Velicoraptors").transform) {
				if (distance == -1 || distance > Vector3.Distance(Player.position, velociraptor.position)) {
					distance = Vector3.Distance (Player.position, velociraptor.position);
				}			
			}		
		}			

		if (distance != -1 && distance < 25 && CharacterControlScript.CheckStage () < 6 && !CheckCollisionScript.CollisionWith ("Shed/Inside/Floor") && !CheckCollisionScript.CollisionWith ("Radio Station/Inside/Floor")) {
			fade = 1.0f;		
		}else if(musicGO != null){
			fade = -1.0f;		
		}else{
			fade = 0.0f;
		}

		if (fade > 0.0f) {
			FadeUpMusic (null);		
		} else if (fade < 0.0f) {
			FadeDownMusic(null);
		}
	}

	/// <summary>
	/// Creates the music at volume 0 on first use, with a 0.25 cap, then adds 0.005 per frame, so
	/// it takes 50 frames from silence to the cap. AudioScript.currentVolume is kept in step with
	/// the source volume.
	/// </summary>
	void FadeUpMusic(string type){
		if(GameObject.Find(AudioManager.GetSoundGOName(battleMusic)) == null){
			AudioManager.Play(battleMusic,Player,0.0f,false);
			musicGO = GameObject.Find (AudioManager.GetSoundGOName (battleMusic));
			musicGO.GetComponent<AudioScript>().maxVolume = 0.25f;
		}
		if (musicGO.audio.volume < musicGO.GetComponent<AudioScript>().maxVolume) {
			musicGO.audio.volume += 0.005f;
			musicGO.GetComponent<AudioScript>().currentVolume = musicGO.audio.volume;
			fade = 1.0f;
		} else {
			musicGO.audio.volume = musicGO.GetComponent<AudioScript>().maxVolume;
			musicGO.GetComponent<AudioScript>().currentVolume = musicGO.audio.volume;
			fade = 0.0f;
		}
	}

	/// <summary>
	/// Removes 0.002 per frame, so it takes 125 frames to go from 0.25 to silence. It then destroys
	/// the object and clears musicGO so the next fade-in creates a new one.
	/// </summary>
	void FadeDownMusic(string type){
		if (musicGO.audio.volume > 0.0f) {
			musicGO.audio.volume -= 0.002f;
			musicGO.GetComponent<AudioScript>().currentVolume = musicGO.audio.volume;
			fade = -1.0f;
		} else {
			Destroy(musicGO);
			musicGO = null;
			fade = 0.0f;
		}
	}

}

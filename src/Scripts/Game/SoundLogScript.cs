/*
 * Plays a collectible log's audio. Until PlayLogFile is called, it repeats an intro and a preview
 * at its own position every 5 seconds and cuts the preview after 3 seconds. Once interacted with,
 * it stops the preview and the effect, plays an interaction cue on the character, then plays the
 * full log. It destroys itself when the log ends, or earlier if E or a Dialogue-tagged object cuts
 * the log short.
 */
using UnityEngine;

public class SoundLogScript : AudioManager {
	
	public AudioClip LogFile;
	public AudioClip BeginLogFile;
	public AudioClip EndLogFile;
	public AudioClip LogFileFX;
	public AudioClip LogFileInteract;

	public string soundTag = "Jungle";
	public float volumePreview = 0.2f;
	public float volumeLogfile = 0.6f;
	
	private bool runonce = true;
	private bool runonceagain = true;
	private bool interactedwith = false;
	/// <summary>
	/// Starting at -3 makes the first preview loop fire once Time.time passes 2 seconds (-3 + 5).
	/// </summary>
	private float begintime = -3;
	private GameObject logfilename;
	
	// Update is called once per frame
	void Update () {
		// The 3.1 second margin after begintime keeps a held E from ending the full log during its
		// first moments.
		if (Input.GetKey("e") &&  GameObject.Find("Audio: "+ LogFile.name) && Time.time > begintime+3.1f && interactedwith
		    ||interactedwith && GameObject.FindGameObjectsWithTag("Dialogue").Length > 0) {
		AudioManager.Play(EndLogFile, GameObject.Find("Character").transform, 0.5f, true);
			Destroy(GameObject.Find("Audio: "+ LogFile.name));
			Destroy(this.gameObject);
			
		}
		if (!interactedwith && Time.time > begintime + 3) {
			if (logfilename){

			AudioManager.Play(EndLogFile,transform, 0.3f, true, soundTag);   
			
			Destroy(logfilename);
			}
		}
		
		//Start it playing again and restart the loop
		if(!interactedwith && Time.time > begintime + 5.0f){
			
			if (runonce) {
				AudioManager.Play(LogFileFX, transform, 0.3f, true, true, soundTag);
				runonce=false;
			}
			AudioManager.Play(BeginLogFile, transform, 0.3f, true, soundTag);
			AudioManager.Play(LogFile,transform, volumePreview,true, soundTag);
			logfilename = GameObject.Find("Audio: "+LogFile.name);
			begintime = Time.time;
		}
		
		
		if (interactedwith) {
			Destroy(logfilename);
			if (!runonce) {

				Destroy (transform.FindChild("Audio: "+LogFileFX.name).gameObject);
				AudioManager.Play(LogFileInteract, GameObject.Find ("Character").transform, 0.5f, true);

				runonce=true;
				runonceagain = false;
			}
	
			// Once the interaction cue's object is gone, the full log plays a single time on the
			// character, and this object is destroyed after the clip's length.
			if(!GameObject.Find("Audio: "+LogFileInteract.name) && !runonceagain) {
				runonceagain = true;
				AudioManager.Play(LogFile, GameObject.Find ("Character").transform, volumeLogfile, false);
				Destroy(this.gameObject, LogFile.length);
				begintime = Time.time;
			}
		}
	}
	
	public void PlayLogFile(){
		// Ignored while any Dialogue-tagged object exists. Setting runonce to false arms the
		// one-time teardown of the preview in Update.
		if (GameObject.FindGameObjectsWithTag("Dialogue").Length == 0) {  
			interactedwith = true;
			runonce = false;
		} 
	}
	
}

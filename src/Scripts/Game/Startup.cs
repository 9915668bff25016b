/*
 * Holds the start of play until gyro calibration finishes and sequences the spoken control hints.
 * With a gyro, the character stays frozen until OscReceiver reports calibration, and the
 * calibration prompt replays at most every 15 seconds. Without a gyro, play starts at once. After
 * the start, state steps from 0 to 3 through a control hint, a "press F1" prompt and the end of
 * that prompt, and F1 replays the hint. Escape in the Test level, or 180 seconds after level load,
 * fades listener volume to zero and then loads Intro.
 */
using UnityEngine;

public class Startup : MonoBehaviour {

	private CharacterControl CharacterControlScript;
	public static bool fading;
	private float lastFade;
	public static bool gameStarted = false;
	public AudioClip calibrated;
	public AudioClip mouseControl;
	public AudioClip ipodControl;
	public AudioClip pressF1;
	private int state;
	private float lastPlayed = -1;
	private float length = 2.0f;
	// Use this for initialization
	void Awake () {
		CharacterControlScript = GameObject.Find ("Character").GetComponent<CharacterControl>();
		fading = false;
		
		if (OscReceiver.usingGyro){
			gameStarted = false;
			CharacterControlScript.FrezeCharacter("Calibrate");
		} else {
			gameStarted = true;
		}
		
	}
	
	void FadeOut() {
		// Volume drops by 0.05 at most every 0.1 seconds, so from 1.0 it reaches zero after 20
		// steps, about 2 seconds.
		if(lastFade + .1f < Time.time) {
			AudioListener.volume -= 0.05f;
			lastFade = Time.time;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (OscReceiver.usingGyro){
			if(OscReceiver.calibrated && !gameStarted){
				gameStarted = true;
				CharacterControlScript.UnFrezeCharacter("Calibrate");
			}
			else if (!OscReceiver.calibrated) {
				// -1 means the prompt has never played.
				if (lastPlayed == -1 || lastPlayed + 15 < Time.time)
				{
					if(GameObject.Find(AudioManager.GetSoundGOName (calibrated)) == null)
					{	
						AudioManager.Play(calibrated,GameObject.Find ("Character").transform, 0.5f,false);
						lastPlayed = Time.time;
					}
				}
			}
		}	
		
		if( (Application.loadedLevelName == "Test" && Input.GetKeyDown(KeyCode.Escape))  || Time.timeSinceLevelLoad >= 180) {
			fading = true;
		}
		
		if( fading && AudioListener.volume > 0) {
			FadeOut();
		} else if(fading && AudioListener.volume <= 0) {
			Application.LoadLevel("Intro");
		}
		
		if(gameStarted) {
			// State 0 waits until 1 second of play time has passed. State 1 needs Time.time past
			// the hint length plus 3 and both hint objects gone; for example, a 4 second hint
			// allows the F1 prompt after 7 seconds. State 2 advances when that prompt's object
			// disappears.
			if(state == 0 && Time.time > 1.0f) {
				if(OscReceiver.usingGyro) {
					AudioManager.Play (ipodControl,GameObject.Find ("Character").transform, 0.2f,false);
					length = ipodControl.length;
				} else if(!OscReceiver.usingGyro) {
					AudioManager.Play (mouseControl,GameObject.Find ("Character").transform, 0.2f,false);
					length = mouseControl.length;
				}
				state ++;
			} else if( state == 1 && (length + 3.0f) < Time.time
			          && GameObject.Find("Audio: " + mouseControl.name)== null
			          && GameObject.Find("Audio: " + ipodControl.name)== null) {
				AudioManager.Play (pressF1,GameObject.Find ("Character").transform, 0.2f,false);
				state ++;
			} else if( state == 2 && (GameObject.Find("Audio: " + pressF1.name)== null)) {
				state ++;
			}
		}
		
		// F1 replays the hint at volume 0.5, but only when neither hint is already playing.
		if(Input.GetKeyDown(KeyCode.F1)
		   && GameObject.Find("Audio: " + mouseControl.name)== null
		   && GameObject.Find("Audio: " + ipodControl.name)== null) {
			if(OscReceiver.usingGyro) {
				AudioManager.Play (ipodControl,GameObject.Find ("Character").transform, 0.5f,false);
			} else if(!OscReceiver.usingGyro) {
				AudioManager.Play (mouseControl,GameObject.Find ("Character").transform, 0.5f,false);
			}
		}
	}
	

}

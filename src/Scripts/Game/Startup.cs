using UnityEngine;

public class Startup : MonoBehaviour {

	private CharacterControl CharacterControlScript;
	public static bool fading;						//* 5-sps
	private float lastFade;							//* 5-sps
	public static bool gameStarted = false;			//* 5-d
	public AudioClip calibrated;					//* 5-sfx
	public AudioClip mouseControl;					//* 5-d
	public AudioClip ipodControl;					//* 5-d
	public AudioClip pressF1;						//* 5-sfx
	private int state;
	private float lastPlayed = -1;					//* 5-sfx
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
	
	void FadeOut() {								//* 5-sps2
		if(lastFade + .1f < Time.time) {			//* 5-sps2
			AudioListener.volume -= 0.05f;			//* 5-sps2
			lastFade = Time.time;
		}
	}
	
	// Update is called once per frame
	void Update () {								//* 5-sps
		if (OscReceiver.usingGyro){
			if(OscReceiver.calibrated && !gameStarted){
				gameStarted = true;
				CharacterControlScript.UnFrezeCharacter("Calibrate");
			}
			else if (!OscReceiver.calibrated) {					//* 5-sfx
				if (lastPlayed == -1 || lastPlayed + 15 < Time.time)	//* 5-sfx
				{
					if(GameObject.Find(AudioManager.GetSoundGOName (calibrated)) == null)
					{	
						AudioManager.Play(calibrated,GameObject.Find ("Character").transform, 0.5f,false);		//* 5-sfx
						lastPlayed = Time.time;									//* 5-sfx
					}
				}										//* 5-sfx
			}
		}	
		
		//* 5-sps
		if( (Application.loadedLevelName == "Test" && Input.GetKeyDown(KeyCode.Escape))  || Time.timeSinceLevelLoad >= 180) {
			fading = true;
		}
		
		if( fading && AudioListener.volume > 0) {
			FadeOut();
		} else if(fading && AudioListener.volume <= 0) {
			Application.LoadLevel("Intro");
		}
		
		if(gameStarted) {															//* 5-d	
			if(state == 0 && Time.time > 1.0f) {
				if(OscReceiver.usingGyro) {
					AudioManager.Play (ipodControl,GameObject.Find ("Character").transform, 0.2f,false);		//* 5-d
					length = ipodControl.length;
				} else if(!OscReceiver.usingGyro) {
					AudioManager.Play (mouseControl,GameObject.Find ("Character").transform, 0.2f,false);		//* 5-d
					length = mouseControl.length;
				}
				state ++;
			} else if( state == 1 && (length + 3.0f) < Time.time
			          && GameObject.Find("Audio: " + mouseControl.name)== null
			          && GameObject.Find("Audio: " + ipodControl.name)== null) {
				AudioManager.Play (pressF1,GameObject.Find ("Character").transform, 0.2f,false);			//* 5-d
				state ++;
			} else if( state == 2 && (GameObject.Find("Audio: " + pressF1.name)== null)) {
				state ++;
			}
		}
		
		if(Input.GetKeyDown(KeyCode.F1)
		   && GameObject.Find("Audio: " + mouseControl.name)== null
		   && GameObject.Find("Audio: " + ipodControl.name)== null) {
			if(OscReceiver.usingGyro) {
				AudioManager.Play (ipodControl,GameObject.Find ("Character").transform, 0.5f,false);			//* 5-d
			} else if(!OscReceiver.usingGyro) {
				AudioManager.Play (mouseControl,GameObject.Find ("Character").transform, 0.5f,false);			//* 5-d
			}
		}
	}
	

}

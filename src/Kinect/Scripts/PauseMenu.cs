/*
 * Runs an Escape-driven pause menu that speaks each option through audio clips as the keyboard
 * selection moves. Update toggles pause, turns Return into a one-frame click flag, and feeds the
 * MenuSelection's current choice to PlayMenu. It also swaps the one-shot start music for a looping
 * track once the start music ends. OnGUI draws the main layer only while timeScale is zero, and
 * applies layer changes only after a Repaint event. PauseGame and UnPauseGame save and restore
 * timeScale, listener volume, mouse look and the character's sound, and UnPauseGame also stops any
 * menu voice.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
	public AudioClip musicStart;
	public AudioClip musicLoop;
	
	private GameObject musicGO;
	
	public AudioClip[] MenuSounds;
	private string[] mainOptions = new string[] {"Continue", "Interaction", "Exit"};
	private MenuSelection selector;
	private string selected;
	private bool clicked;


	public static bool paused = false;
	private float secondaryvolume = 0.4f;
	
	private float audioListenerVolume;
	private Transform target;
	
	private float savedTimeScale;
	private float startTime = 0.1f;
	private string currentSelect;
	private string currentPlaying;
	private bool justPaused;
	
	private menuLayer currentLayer;
	private menuLayer currentLayerController;
	private int innerController;
	
	private void Start()
	{
		target = GameObject.Find("Character").transform;
		savedTimeScale = 1.0f;
		audioListenerVolume = AudioListener.volume;
		selector = new MenuSelection();
		// UnPauseGame sets the layer to NONE and restores timeScale from savedTimeScale, so
		// savedTimeScale must be set to 1.0 before this call.
		UnPauseGame();	// initializes Menu system
	}
	
	private void Update()
	{
		
		// Pause menu
		if( Input.GetKeyDown("escape") ) {
			// Escape opens the menu from NONE and closes it from MAIN, except during the first 0.1
			// seconds of play (see IsBeginning). From any other layer it returns to MAIN.
			switch(currentLayer) {
			case menuLayer.NONE:
				PauseGame();
				break;
			case menuLayer.MAIN:
				if(!IsBeginning()) {
					UnPauseGame();
				}
				break;
			default:
				currentLayer = menuLayer.MAIN;
				break;
			}		
		}
		
		// clicked is true only on the frame Return goes down. EndPage also clears it after the
		// buttons are tested, so later GUI passes in the same frame do not see the press again.
		if(Input.GetKeyDown(KeyCode.Return))
		{
			clicked = true;
		} else
			clicked = false;

		
		// menuOption is null only while unpaused, so spoken feedback runs only while the menu is
		// open. PlayMenu ignores repeats of the same selection, so calling it every frame is
		// harmless.
		if(selector.menuOption != null)
		{
			Screen.lockCursor = true;
			selected = selector.GetSelection();
			PlayMenu(selected);
			
		}

		if (paused) {
			// When the start music's object still exists but has stopped playing, it is destroyed
			// and replaced by the looping track, whose object becomes the new musicGO.
			if (GameObject.Find(AudioManager.GetSoundGOName (musicStart)) != null && !GameObject.Find(AudioManager.GetSoundGOName (musicStart)).audio.isPlaying) { 
				Destroy(musicGO);
				AudioManager.Play(musicLoop, Vector3.zero,0.1f ,true, false, "Menu");
				musicGO = GameObject.Find(AudioManager.GetSoundGOName (musicLoop));
			}
		}


		
	}
	
	private void OnGUI()
	{
		
		
		if( IsGamePaused() ) {
			switch(currentLayerController) {
			case menuLayer.MAIN:
				MainPauseMenu();
				break;
			}
			// innerController reaches 2 on Repaint, and the layer switch is applied only then.
			// Switching during Layout would make the Layout and Repaint passes of one GUI frame
			// build different controls.
			if( Event.current.type == EventType.Layout ) {
				innerController = 1;
				
			}
			if( Event.current.type == EventType.Repaint ) {
				innerController = 2;
			}
			if(innerController == 2) {
				currentLayerController = currentLayer;
				innerController = 0;
			}
			
		}
	}

	/// <summary>
	/// Centres a width-by-height area on screen; for example, 200x200 on a 1920x1080 screen starts
	/// at (860, 440). EndPage must close the area.
	/// </summary>
	private void BeginPage(int width, int height) {
		GUILayout.BeginArea (new Rect((Screen.width - width)/2, (Screen.height - height)/2, width, height));
	}
	
	private void ShowBackButton() {
		GUI.SetNextControlName("Back"); 
		// Fires on a mouse press, or on Return while "Back" is the selected name. Returning to
		// MAIN restarts the selector's index.
		if (GUILayout.Button("Back") || clicked&&selected=="Back") {
			currentLayer = menuLayer.MAIN;
			
			selector.resetIndex();
		}
	}
	
	private void ShowExitButton() {
		GUI.SetNextControlName("Exit"); 
		if (GUILayout.Button("Exit")|| clicked&&selected=="Exit") {
			Debug.Log("Quitting application");
			Application.Quit();
		}
	}
	
	private void EndPage() {
		// Any layer other than MAIN gets a Back button, and MAIN gets an Exit button.
		if(currentLayer != menuLayer.MAIN)
			ShowBackButton();
		else
			ShowExitButton();
		GUILayout.EndArea();
		clicked = false;
		
	}
	
	private void MainPauseMenu() {
		// Reassigned on every GUI pass, so the selector walks the main options whenever this layer
		// is drawn.
		selector.menuOption = mainOptions;
		BeginPage(200,200);
		GUI.SetNextControlName (mainOptions[0]); 
		if (GUILayout.Button("Continue")|| clicked&&selected==mainOptions[0]) {
			UnPauseGame();
		}
		
		GUI.SetNextControlName(mainOptions[1]); 
		// The selection name is "Interaction" but the label differs. The gyro flag chooses
		// MenuSounds 7 or 6, and a clip whose "Audio: " object already exists is not restarted.
		if (GUILayout.Button("Interaction Controls")|| clicked&&selected==mainOptions[1]) {
			if (OscReceiver.usingGyro){
				if (!GameObject.Find("Audio: "+ MenuSounds [7].name))
				{
					AudioManager.Play(MenuSounds[7],target,secondaryvolume,false, "Menu");
					currentPlaying = MenuSounds[7].name;
				}
			} else if(!GameObject.Find("Audio: "+ MenuSounds [6].name))
			{
				AudioManager.Play(MenuSounds [6],target,secondaryvolume,false, "Menu");
				currentPlaying = MenuSounds[6].name;
			}
		}
		
		EndPage();
		// Keyboard focus follows the selector, because each button was given its option name as
		// its control name.
		GUI.FocusControl(selected);
	}
	
	private bool IsBeginning() {
		return Time.time < startTime;	}
	
	private bool IsGamePaused() {
		// Pause state is read from timeScale, not from the static paused flag.
		return Time.timeScale == 0;	}
	
	
	
	private void PauseGame() {
		
		justPaused = true;
		paused = true;
		// timeScale is saved before being zeroed so UnPauseGame can restore it. Listener volume is
		// saved in the same way and then forced to 1 for the menu.
		savedTimeScale = Time.timeScale;
		
		// Pause the game	
		Time.timeScale = 0;
		
		audioListenerVolume = AudioListener.volume;
		AudioListener.volume = 1;
		
		selector.menuOption = mainOptions;
		selector.resetIndex();
		MouseLook.pauseActive = true;
		AudioManager.Play(musicStart, Vector3.zero,0.1f, false, false , "Menu");
		musicGO = GameObject.Find(AudioManager.GetSoundGOName (musicStart));
		
		GameObject.Find("Character").GetComponent<SoundController>().Pause();
		
		currentLayer = menuLayer.MAIN;	}

	
	private void UnPauseGame() {
		
		// Stops any menu voice still playing, located by the object name "Audio: " followed by its
		// clip name.
		if (GameObject.Find("Audio: " + currentPlaying))
		{ Destroy(GameObject.Find("Audio: " + currentPlaying)); 
		}
		
		justPaused = false;
		paused = false;
		Time.timeScale = savedTimeScale;
		AudioListener.volume = audioListenerVolume;
		AudioListener.pause = false;
		
		
		// A null menuOption stops Update from calling PlayMenu. Clearing currentSelect makes the
		// first selection after the next pause speak again.
		selector.menuOption = null;
		currentSelect = null;
		MouseLook.pauseActive = false;
		
		Destroy(musicGO);
		
		GameObject.Find("Character").GetComponent<SoundController>().UnPause();
		
		currentLayer = menuLayer.NONE;
		
		
		
	}
	
	public void PlayMenu(string selected)
	{
		// Speaks only when the selection changes, and destroys the previous clip first so voices
		// don't overlap. Continue plays MenuSounds 8 the first time after a pause and MenuSounds 0
		// afterwards. An unknown name is logged but still stored, so the log line appears once per
		// change.
		if (currentSelect != selected) {
			if(GameObject.Find("Audio: " + currentPlaying)) 
			{ 
				Destroy(GameObject.Find("Audio: " + currentPlaying)); 
			}
			
			switch(selected)
			{
				
			case "Continue" :
				if (justPaused == true)
				{
					AudioManager.Play(MenuSounds [8], target, false, "Menu");
					currentPlaying = MenuSounds [8].name;
					justPaused = false;
				}
				else
				{
					AudioManager.Play(MenuSounds [0],target, false, "Menu");
					currentPlaying = MenuSounds [0].name;
				}
				currentSelect = selected;
				break;
			case "Help" :
				AudioManager.Play(MenuSounds[1], target, false, "Menu");
				currentSelect = selected;
				currentPlaying = MenuSounds [1].name;
				break;
				
			case "Exit":
				AudioManager.Play(MenuSounds[3], target, false, "Menu");
				currentSelect = selected;
				currentPlaying = MenuSounds [3].name;
				break;
			case "Back" :
				AudioManager.Play(MenuSounds [4], target, secondaryvolume, false, "Menu");
				currentSelect = selected;
				currentPlaying = MenuSounds[4].name;
				break;
			case "Interaction":
				AudioManager.Play(MenuSounds[5], target, secondaryvolume, false, "Menu");
				currentSelect = selected;
				currentPlaying = MenuSounds[5].name;
				break;
			default:
				Debug.Log("There is no sound for this option yet");
				currentSelect = selected;
				break;	
			}
			
		}
	}

	/// <summary>
	/// NONE means the menu is closed.
	/// </summary>
	private enum menuLayer {
		NONE, MAIN, HELP	}
	
}

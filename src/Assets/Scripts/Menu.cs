/*
 * Runs a keyboard-driven main menu that speaks its options. Update reads Escape, Return and the
 * W/S or arrow selection from MenuSelection, plays the clip for a newly highlighted option, and
 * swaps the intro music for a looping track once the intro ends. OnGUI draws the page for the
 * current layer and acts on either a mouse click or Return with the matching option highlighted.
 * It then focuses the selected control. Layer changes are written to currentLayer and reach the
 * drawn page only after a Repaint pass, and the options page can read the remote IP address aloud
 * one character at a time.
 */
using UnityEngine;
using System.Collections;


public class Menu : MonoBehaviour {
	
	
	public AudioClip musicStart;
	public AudioClip musicLoop;
	private GameObject musicGO;
	
	private MenuSelection selector;
	private string selected;
	private bool clicked;
	
	/// <summary>
	/// Main camera position, captured in Start; menu clips are played there.
	/// </summary>
	private Vector3 target;
	
	
	private string[] mainOptions = {"Play", "Interaction", "Options", "Exit"};
	private string[] setupOptions = {"ToogleIPod", "GetIP", "Back"};
	
	
	/// <summary>
	/// currentLayer is the requested page, and OnGUI draws currentLayerController. The latter
	/// copies currentLayer only at the end of a Repaint event, so Layout and Repaint in one frame
	/// lay out the same controls.
	/// </summary>
	private menuLayer currentLayer;
	private menuLayer currentLayerController;
	
	private enum menuLayer {NONE, MAIN, OPTIONS, HELP}
	
	/// <summary>
	/// Set to 1 after a Layout event and 2 after a Repaint, then back to 0 once the layer has been
	/// copied.
	/// </summary>
	private int innerController;
	
	//*******Sounds that are played with Menu********//
	public AudioClip[] MenuSounds; 
	/// <summary>
	/// Volume for secondary option clips; the interaction-control clips play 0.2 below it.
	/// </summary>
	private float secondaryvolume = 0.4f;
	
	/// <summary>
	/// currentSelect is the option whose clip was last handled and currentPlaying is that clip's
	/// name. When focus moves, the clip is stopped through its "Audio: " object.
	/// </summary>
	private string currentSelect;
	private string currentPlaying;
	
	//**********Soundfx for iP adress *************//
	
	public AudioClip[] ipAdressSounds;

	private void Start () {
		currentLayer = menuLayer.MAIN;
		selector = new MenuSelection();
		selector.menuOption = mainOptions;
		target = GameObject.Find("Main Camera").transform.position;
	}
	
	/// <summary>
	/// Runs before Start. It starts the intro music at volume 0.1 and keeps its object so Update
	/// can destroy it when switching to the loop.
	/// </summary>
	private void Awake () {
		AudioManager.Play(musicStart,Vector3.zero,0.1f, false, false, "Menu");
		musicGO = GameObject.Find(AudioManager.GetSoundGOName(musicStart));
	}
	
	private void Update () {
		
		
		Screen.lockCursor = true;
		// Escape requests the main page from any other page.
		if (Input.GetKeyDown("escape")) { if ( currentLayer != menuLayer.MAIN ) { currentLayer = menuLayer.MAIN; } }
		// clicked is true only on the frame Return is pressed.
		if (Input.GetKeyDown(KeyCode.Return)) { clicked = true; } else { clicked = false; }
		
		selected = selector.GetSelection();
		
		//play soundFX in menu
		PlayMenu(selected);
		
		//do music transition between start and loop music
		if (GameObject.Find(AudioManager.GetSoundGOName(musicStart)) != null && !GameObject.Find(AudioManager.GetSoundGOName(musicStart)).audio.isPlaying) {
			// Once the intro clip's object stops playing, it is replaced by the looping track, and
			// the new object is kept.
			Destroy(musicGO);
			AudioManager.Play(musicLoop,Vector3.zero,0.1f, true, false, "Menu");
			musicGO = GameObject.Find(AudioManager.GetSoundGOName(musicLoop));
		}
	}
	
	void OnGUI () {
		switch (currentLayerController) {
			case menuLayer.MAIN:
				MainMenu();
				break;
			case menuLayer.OPTIONS:
				OptionsMenu();
				break;
		}
		
		if(Event.current.type == EventType.Layout) {
			innerController = 1;
		}
		if(Event.current.type == EventType.Repaint) {
			innerController = 2;
		}
		
		if (innerController == 2) {
			currentLayerController = currentLayer;
			innerController = 0;
		}
	}
	
	/// <summary>
	/// Centres a width by height area on the screen. For example, 200x200 on 1280x720 starts at
	/// (540, 260).
	/// </summary>
	private void BeginPage (int width, int height) {
		GUILayout.BeginArea( new Rect( (Screen.width - width)/2, (Screen.height - height)/2, width, height ) );
	}
	
	private void ShowBackButton () {
		GUI.SetNextControlName("Back");
		if( GUILayout.Button("Back") || (clicked && selected == "Back")) { currentLayer = menuLayer.MAIN; selector.resetIndex(); }
	}
	
	private void ShowExitButton () {
		GUI.SetNextControlName("Exit");
		if( GUILayout.Button("Exit") || (clicked && selected == "Exit")) { 
			Application.Quit();
			Debug.Log("Quitting application");
		}
	}
	
	private void EndPage() {
		if (currentLayer != menuLayer.MAIN) {
			ShowBackButton();
		} else {
			ShowExitButton();
		}
		GUILayout.EndArea();
		// Clearing here stops later OnGUI events in the same frame from acting on the same Return
		// press.
		clicked = false;
	}
	
	private void MainMenu() {
		// Re-assigned on every draw so the selector walks the list of the page being shown.
		selector.menuOption = mainOptions;
		BeginPage(200,200);
		// Controls are named after the option strings so GUI.FocusControl(selected) highlights the
		// keyboard selection.
		GUI.SetNextControlName(mainOptions[0]);
		if( GUILayout.Button("Start Game") || (clicked && selected == mainOptions[0])) { Application.LoadLevel("Intro"); }
		GUI.SetNextControlName(mainOptions[1]);
		if( GUILayout.Button("Interaction Controls") || (clicked && selected == mainOptions[1])) {
			
			// Plays clip 7 when gyro input is on and clip 6 otherwise, at 0.2 volume. It plays
			// only if that clip's "Audio: " object is not already present.
			if (OscReceiver.usingGyro) {
				if (!GameObject.Find("Audio: " + MenuSounds[7].name))
				{
					AudioManager.Play(MenuSounds[7], target, secondaryvolume - 0.2f, false, "Menu");
					currentPlaying = MenuSounds[7].name;
				} 
			}else{
				if (!GameObject.Find("Audio: " + MenuSounds[6].name))
				{
					AudioManager.Play(MenuSounds[6], target, secondaryvolume - 0.2f, false, "Menu");
					currentPlaying = MenuSounds[6].name;
				} 
			}
		}
		GUI.SetNextControlName(mainOptions[2]);
		if( GUILayout.Button("Options") || (clicked && selected == mainOptions[2])) { currentLayer = menuLayer.OPTIONS; selector.resetIndex();}
		EndPage();
		GUI.FocusControl (selected);
	}
	
	private void OptionsMenu() {
		
		
		selector.menuOption = setupOptions;
		
			
		BeginPage(200,200);
		
		GUI.SetNextControlName(setupOptions[0]);
		
		
				
		if( GUILayout.Button("Toogle iPod") || (clicked && selected == setupOptions[0])) 
		{ 
			
			
			// Switching the gyro off plays clip 10 and switching it on plays clip 9. Either way
			// the menu stays on the options page with the selection back on the first entry.
			if(OscReceiver.usingGyro)
			{	
				AudioManager.Play(MenuSounds[10], target, false);
				currentPlaying = MenuSounds[10].name;
				OscReceiver.usingGyro = false;
				currentLayer = menuLayer.NONE;
				currentLayer = menuLayer.OPTIONS;
				selector.resetIndex();
				
			}else{
				AudioManager.Play(MenuSounds[9], target, false);
				currentPlaying = MenuSounds[9].name;
				OscReceiver.usingGyro = true;
				currentLayer = menuLayer.NONE;
				currentLayer = menuLayer.OPTIONS;
				selector.resetIndex();
				
			}
		}
		
		
		
		// The options list is rebuilt on every draw. With the gyro on it has three entries
		// including GetIP; otherwise it has only ToogleIPod and Back, so Back moves from index 2
		// to index 1.
		if(OscReceiver.usingGyro){
			setupOptions = new string[3] {"ToogleIPod",  "GetIP" ,"Back"};
			
			GUI.SetNextControlName(setupOptions[1]);
			if(GUILayout.Button("Get your IP Adress") || (clicked && selected == setupOptions[1])) 
			{
				Debug.Log("Here the IP");
				
				// Runs as a coroutine so each spoken character can finish before the next starts.
				StartCoroutine(readIP(OscReceiver.RemoteIp));
				
				
				
			}	
		}else{
		
			setupOptions = new string[2] {"ToogleIPod", "Back"};
		}
		
		
		
				
		EndPage();
		GUI.FocusControl (selected);
	}
	
	public void PlayMenu (string selected)	///makes sure same sound is not being played a bunch of times bc focus is on same item.
	{
		// Acts only when the highlighted option changes, and stops the previous option's clip
		// first.
		if(currentSelect != selected)
			{	
				
				if ( GameObject.Find("Audio: " + currentPlaying)){
					Destroy(GameObject.Find("Audio: " + currentPlaying));}
						
				// Clip indices used here: Play 0, Help 1, Options 2, Exit 3, Back 4, Interaction
				// 5, ToogleIPod 8, GetIP 11. Clips 6, 7, 9 and 10 are played from the pages
				// themselves.
				switch(selected) {
				
				case "Play" :
					AudioManager.Play(MenuSounds[0],target, false);
					currentSelect = selected;
					currentPlaying = MenuSounds[0].name;
					break;

				case "Help" :
					AudioManager.Play(MenuSounds[1],target, false);
					currentSelect = selected;
					currentPlaying = MenuSounds[1].name;
					break;
				
				case "Options" :
					AudioManager.Play(MenuSounds[2], target, false);
					currentSelect = selected;
					currentPlaying = MenuSounds[2].name;
					break;
				
				case "Exit" :
					AudioManager.Play(MenuSounds[3], target, false);
					currentSelect = selected;
					currentPlaying = MenuSounds[3].name;
					break;
					
				case "Back":
					AudioManager.Play(MenuSounds[4], target, secondaryvolume, false);
					currentSelect = selected;
					currentPlaying = MenuSounds[4].name;
					break;
					
				case "Interaction":
					AudioManager.Play(MenuSounds[5], target, secondaryvolume, false);
					currentSelect = selected;
					currentPlaying = MenuSounds[5].name;
					break;	
					
				case "ToogleIPod":
					AudioManager.Play(MenuSounds[8], target, secondaryvolume, false);
					currentSelect = selected;
					currentPlaying = MenuSounds[8].name;
					break;
					
				case "GetIP":
					AudioManager.Play(MenuSounds[11], target, secondaryvolume, false);
					currentSelect = selected;
					currentPlaying = MenuSounds[11].name;
					break;	
				
				// Recording the selection even without a clip limits the log message to once per
				// change.
				default:
					Debug.Log("There is no sound for this option yet");    
					currentSelect = selected;
					break;
				
				}
			}
	}
	
	private IEnumerator readIP (string ip)
	{
		char[] elements = ip.ToCharArray();
		
		foreach(char item in elements)
		{
			// If the highlight leaves GetIP, the remaining characters pass without sound or delay.
			if(setupOptions[1] == selected){
			switch(item)
			{
				case '0':
					AudioManager.Play(ipAdressSounds[0], target, false);
					yield return new WaitForSeconds(ipAdressSounds[0].length);
					Debug.Log(item);
				break;
				
				case '1':
					AudioManager.Play(ipAdressSounds[1], target, false);
					yield return new WaitForSeconds(ipAdressSounds[1].length);
					Debug.Log(item);
				break;
				
				case '2':
					AudioManager.Play(ipAdressSounds[2], target, false);
					yield return new WaitForSeconds(ipAdressSounds[2].length);
					Debug.Log(item);
				break;
				
				case '3':
					AudioManager.Play(ipAdressSounds[3], target, false);
					yield return new WaitForSeconds(ipAdressSounds[3].length);
					Debug.Log(item);
				break;
				
				case '4':
					AudioManager.Play(ipAdressSounds[4], target, false);
					yield return new WaitForSeconds(ipAdressSounds[4].length);
					Debug.Log(item);
				break;
				
				case '5':
					AudioManager.Play(ipAdressSounds[5], target, false);
					yield return new WaitForSeconds(ipAdressSounds[5].length);
					Debug.Log(item);
				break;
				
				case '6':
					AudioManager.Play(ipAdressSounds[6], target, false);
					yield return new WaitForSeconds(ipAdressSounds[6].length);
					Debug.Log(item);
				break;
				
				case '7':
					AudioManager.Play(ipAdressSounds[7], target, false);
					yield return new WaitForSeconds(ipAdressSounds[7].length);
					Debug.Log(item);
				break;
				
				case '8':
					AudioManager.Play(ipAdressSounds[8], target, false);
					yield return new WaitForSeconds(ipAdressSounds[8].length);
					Debug.Log(item);
				break;
				
				case '9':
					AudioManager.Play(ipAdressSounds[9], target, false);
					yield return new WaitForSeconds(ipAdressSounds[9].length);
					Debug.Log(item);
				break;
				
				case '.':
					AudioManager.Play(ipAdressSounds[10], target, false);
					yield return new WaitForSeconds(ipAdressSounds[10].length);
					Debug.Log(item);
				break;
				
				}
			}
		}
	}

	private IEnumerator Wait( float waitTime )
	{
		yield return new WaitForSeconds(2);
		print( "WaitAndPrint" + Time.time );
	}
	

	
}

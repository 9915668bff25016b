/*
 * Handles the door, beach-transition and ocean sound points around the player each frame. Update
 * finds the nearest point, reacts to collisions with it, turns the doors, ocean and transition to
 * face the player, then sets the volume from the player's position against that point. closestDoor
 * and doorStatus carry results between these steps, so their order matters. The radio station door
 * stays locked, pushing the player back, until the stage reaches 1.
 */
using UnityEngine;

public class DoorController : MonoBehaviour {
	private CharacterControl CharacterControlScript;
	private CheckCollision CheckCollisionScript;
	private SoundController SoundControllerScript;
	public AudioClip doorSound;
	public AudioClip accessDenied;
	public AudioClip accessGranted;
	private GameObject PlayerGO;
	private GameObject OceanGO;
	private bool freeze;
	/// <summary>
	/// Arms the granted clip at the radio station door. It is cleared when the clip plays on entry
	/// and re-armed when the player passes the other way.
	/// </summary>
	private bool access = true;
	private bool playDoor;
	private bool doorStatus;
	private GameObject[] doors;
	private GameObject closestDoor;
	private GameObject caveDoor;
	private GameObject transitionBeach;
	private GameObject oceanSound;
	private float closestDoorDistance;
	/// <summary>
	/// Holds 1 or -1 for the side the player first touched the door from, kept until contact ends.
	/// It is 0 when the player is not in a door.
	/// </summary>
	private int doorDirection;

	
	void Awake(){
		CharacterControlScript = GameObject.Find ("Character").GetComponent<CharacterControl> ();
		CheckCollisionScript = GameObject.Find ("Character/charfeets").GetComponent<CheckCollision> ();
		SoundControllerScript = GameObject.Find ("Character").GetComponent<SoundController> ();
		PlayerGO = GameObject.Find ("Character");
		OceanGO = GameObject.Find ("World/Ocean");
		doors = GameObject.FindGameObjectsWithTag ("Door");
		caveDoor = GameObject.Find ("Cave/Door/Sound");
		transitionBeach = GameObject.Find ("World/Beach/Transition");
		oceanSound = GameObject.Find ("World/Ocean/Sound");

	}
		
	void Update () {

		FindClosestDoor ();
		CheckCollision ();
		RotateDoors ();
		ChangeVolume ();
		// A missing denied-clip object is taken as the clip having ended, and only then is the
		// lock freeze released.
		if (GameObject.Find (AudioManager.GetSoundGOName (accessDenied)) == null && freeze) {
			freeze = false;
			CharacterControlScript.UnFrezeCharacter("DoorLocked");		
		}
	}

	/// <summary>
	/// Pushes the player 0.05 units per frame along the door's facing, in the direction fixed on
	/// first contact. Time.time exceeds 1 after the first second, so Lerp is clamped to the full
	/// step. Entry waits while a granted clip is still playing.
	/// </summary>
	void GoThroughDoor(){
		if (doorDirection > 0) {
			if(access && closestDoor == GameObject.Find ("Radio Station/Door/Sound")){
				access = false;
				AudioManager.Play(accessGranted,closestDoor.transform,true);			
			}

			if (GameObject.Find (AudioManager.GetSoundGOName (accessGranted)) == null) {
				PlayerGO.transform.position = Vector3.Lerp (PlayerGO.transform.position, PlayerGO.transform.position - closestDoor.transform.forward * 0.05f, Time.time);			
			}
		} else if (doorDirection < 0) {
			if(!access && closestDoor == GameObject.Find ("Radio Station/Door/Sound")){
				access = true;			
			}
			PlayerGO.transform.position = Vector3.Lerp (PlayerGO.transform.position, PlayerGO.transform.position + closestDoor.transform.forward * 0.05f, Time.time);
		}

		// Once MoveCharacter reports true, the player is frozen for the crossing. The door sound
		// then plays once, after any granted clip has ended.
		if (CharacterControlScript.MoveCharacter ()) {
			doorStatus = true;
			CharacterControlScript.FrezeCharacter("ThroughDoor");
			playDoor = true;
		}

		if (playDoor && GameObject.Find (AudioManager.GetSoundGOName (accessGranted)) == null) {
			playDoor = false;
			AudioManager.Play(doorSound,closestDoor.transform.position,true, "Sound");		
		}
	}

	/// <summary>
	/// At the locked radio door, the player is pushed back 0.1 units and frozen, and the denied
	/// clip plays unless it is already playing. The beach transition and the cave door only set or
	/// clear doorStatus from zone and floor contacts. Any other door contact walks the player
	/// through. No contact resets direction and status and lifts the ThroughDoor freeze.
	/// </summary>
	void CheckCollision(){
		if (closestDoor == GameObject.Find ("Radio Station/Door/Sound") && CharacterControlScript.CheckStage () < 1 && CheckCollisionScript.CollisionWith ("Door") && !CheckCollisionScript.CollisionWith ("Floor")) {
			PlayerGO.transform.position += closestDoor.transform.forward * 0.1f;
			CharacterControlScript.FrezeCharacter ("DoorLocked");
			if(GameObject.Find(AudioManager.GetSoundGOName(accessDenied)) == null){
				AudioManager.Play(accessDenied,closestDoor.transform,true);			
			}
			freeze = true;		
		} else if (closestDoor == transitionBeach.transform.FindChild("Sound").gameObject) {
			if(CheckCollisionScript.CollisionWith("Transition") && !CheckCollisionScript.CollisionWith ("Jungle") && !doorStatus){			
				doorStatus = true;										
			}else if(CheckCollisionScript.CollisionWith("Transition") && CheckCollisionScript.CollisionWith ("Jungle") || !CheckCollisionScript.CollisionWith("Transition")){
				if(doorStatus == true){
					doorStatus = false;				
				}
			} 
		} else if (closestDoor == caveDoor) {
			if(CheckCollisionScript.CollisionWith("Door") && !CheckCollisionScript.CollisionWith ("Floor") && !doorStatus){			
				doorStatus = true;										
			}else if(CheckCollisionScript.CollisionWith("Door") && CheckCollisionScript.CollisionWith ("Floor") || !CheckCollisionScript.CollisionWith("Door")){
				if(doorStatus == true){
					doorStatus = false;				
				}
			} 
		} else if (CheckCollisionScript.CollisionWith ("Door") && !CheckCollisionScript.CollisionWith ("Floor")) {
			// For example, a negative dot product (player behind the facing) gives -1, and
			// otherwise the value is 1. It is set only while still 0.
			if(doorDirection == 0 && Vector3.Dot(closestDoor.transform.forward, PlayerGO.transform.position - closestDoor.transform.position) < 0){
				doorDirection = -1;
			}else if(doorDirection == 0){
				doorDirection = 1;
			}
			GoThroughDoor();
		} else {
			doorDirection = 0;
			doorStatus = false;
			CharacterControlScript.UnFrezeCharacter("ThroughDoor");		
		}
	}

	/// <summary>
	/// Using the player's x and z with each object's own y turns it only about the vertical axis.
	/// </summary>
	void RotateDoors(){
		foreach (var door in doors) {
			door.transform.LookAt (new Vector3 (PlayerGO.transform.position.x, door.transform.position.y, PlayerGO.transform.position.z));		
		}
		OceanGO.transform.LookAt (new Vector3 (PlayerGO.transform.position.x, OceanGO.transform.position.y, PlayerGO.transform.position.z));
		transitionBeach.transform.LookAt (new Vector3 (PlayerGO.transform.position.x, transitionBeach.transform.position.y, PlayerGO.transform.position.z));
	}

	/// <summary>
	/// Needs at least one Door-tagged object. It keeps the nearest of every door's Sound child, the
	/// beach transition Sound and the ocean Sound, and strict comparisons keep the earlier
	/// candidate on ties.
	/// </summary>
	void FindClosestDoor(){
		closestDoor = doors [0].transform.FindChild ("Sound").gameObject;
		closestDoorDistance = Vector3.Distance (PlayerGO.transform.position, closestDoor.transform.position);
		foreach (var door in doors) {
			if(closestDoorDistance > Vector3.Distance (PlayerGO.transform.position, door.transform.FindChild("Sound").transform.position)){
				closestDoor = door.transform.FindChild("Sound").gameObject;
				closestDoorDistance = Vector3.Distance (PlayerGO.transform.position, closestDoor.transform.position);
			}		
		}

		if (closestDoorDistance > Vector3.Distance (PlayerGO.transform.position, transitionBeach.transform.FindChild ("Sound").transform.position)) {
			closestDoor = transitionBeach.transform.FindChild("Sound").gameObject;
			closestDoorDistance = Vector3.Distance (PlayerGO.transform.position, closestDoor.transform.position);		
		}

		if (closestDoorDistance > Vector3.Distance (PlayerGO.transform.position, oceanSound.transform.position)){
			closestDoor = oceanSound;
			closestDoorDistance = Vector3.Distance (PlayerGO.transform.position, closestDoor.transform.position);		
		}
	}

	/// <summary>
	/// Feeds the player's signed distance along the closest point's facing to SetVolume. The ocean
	/// updates every frame, while the transition, cave door and other doors update only while
	/// doorStatus is set.
	/// </summary>
	void ChangeVolume(){
		if (closestDoor == transitionBeach.transform.FindChild ("Sound").gameObject) {
			if(doorStatus){
				SoundControllerScript.SetVolume(Vector3.Dot(closestDoor.transform.forward, PlayerGO.transform.position - closestDoor.transform.position),10f,false);
			}
		} else if (closestDoor == oceanSound) {
			SoundControllerScript.SetVolume(Vector3.Dot(closestDoor.transform.forward, PlayerGO.transform.position - closestDoor.transform.position),-1,false);
		} else if (closestDoor == caveDoor) {
			if(doorStatus){
				SoundControllerScript.SetVolume(Vector3.Dot(closestDoor.transform.forward, PlayerGO.transform.position - closestDoor.transform.position),2,false);
			}		
		}else if(doorStatus) {
			SoundControllerScript.SetVolume(Vector3.Dot(closestDoor.transform.forward, PlayerGO.transform.position - closestDoor.transform.position),1,true);
		}
	}
}

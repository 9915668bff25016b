/*
 * Moves the character from WASD input and plays footsteps that match the ground underneath. Update
 * works out shuffle and running, moves the transform when CharacterControl allows it, starts or
 * stops the footstep coroutine, and finally stores the ground tag from CheckCollision. The
 * coroutine reads that tag and alternates feet through rightFoot. Each step plays a random clip
 * for the surface and gait, then waits a gait-based interval. Water steps choose a clip set by
 * distance from the ocean sound object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveCharacter : AudioManager {
	
	private CharacterControl CharacterControlScript;
	private CheckCollision CheckCollisionScript;
	public	AudioClip[] leavesWalkRight;
	public 	AudioClip[] leavesWalkLeft;
	public	AudioClip[] leavesShuffle;
	public 	AudioClip[] leavesRunRight;
	public 	AudioClip[] leavesRunLeft;
	public	AudioClip[] leavesSprintRight;
	public 	AudioClip[] leavesSprintLeft;
	public	AudioClip[] gravelWalkRight;
	public 	AudioClip[] gravelWalkLeft;
	public	AudioClip[] sandWalkRight;
	public 	AudioClip[] sandWalkLeft;
	public	AudioClip[] sandRunRight;
	public 	AudioClip[] sandRunLeft;
	public	AudioClip[] waterWalkLevel1;
	public	AudioClip[] waterWalkLevel2;
	public	AudioClip[] waterWalkLevel3;
	public	AudioClip[] waterWalkLevel4;
	public 	AudioClip[] underWaterSwimming;	//Under Water Swimming.
	public	AudioClip[] woodWalkRight;
	public 	AudioClip[] woodWalkLeft;
	public	AudioClip[] woodShuffle;
	public	AudioClip[] woodRunRight;
	public 	AudioClip[] woodRunLeft;
	public	AudioClip[] bushWalkRight;
	public 	AudioClip[] bushWalkLeft;
	public	AudioClip[] stoneWalk;
	public	AudioClip[] grassWalk;
	public	AudioClip[] dirtWalk;
	public	AudioClip[] metalWalk;
	public	AudioClip[] hillWalk;
	/// <summary>
	/// Volume for land footsteps; the shallower water sets play at 0.3 instead.
	/// </summary>
	private	float volume = 0.07f;
	private float oceanDistance;
	/// <summary>
	/// Index of the previous water clip, shared by all three water sets, used to avoid an immediate
	/// repeat.
	/// </summary>
	private int lastResult;


	private bool isWalking = false;
	/// <summary>
	/// True while the coroutine runs; it keeps PlayerWalkingSound from starting a second one.
	/// </summary>
	private bool isPlaying = false;
	private GameObject feetGO;
	private GameObject OceanGO;
	/// <summary>
	/// Flipped on each alternating step so left and right clips take turns.
	/// </summary>
	private bool rightFoot = false;
	private bool shuffle = false;
	private bool running;
	private bool sprint;
	private float moveSpeed = 5;
	private float rotationSpeed = 20;
	private string currentTag;
	/// <summary>
	/// These strings are the paths CollisionWithTag is asked about, and WalkSoundIterator matches
	/// the same strings; a path added here without a case there falls to the default leaves sounds.
	/// </summary>
	private string[] searchArray = new string[] {"Shed/Outside/Porch", "Shed/Inside/Floor", "Shed/Door", "Cave/Inside/Floor", "Cave/Door",
		"Radio Station/Inside/Floor", "Radio Station/Door", "Radio Station/Outside/Dirt", "Radio Station/Outside/Hill",
		"Lake/Water", "Lake/Grass", "Jungle", "Beach/Transition", "Beach", "Ocean"};

	void Awake ()
	{
		CharacterControlScript = GameObject.Find ("Character").GetComponent <CharacterControl> ();
		CheckCollisionScript = GameObject.Find ("Character/charfeets").GetComponent <CheckCollision> ();
		feetGO = GameObject.Find("Character/charfeets");
		OceanGO = GameObject.Find("World/Ocean/Sound");
	}

	void Update ()
	{
		// Shuffle means strafing with A or D while neither W nor S is held.
		if (Input.GetKey("d") || Input.GetKey("a"))
		{
			if (!Input.GetKey ("w") && !Input.GetKey ("s"))
			{
				shuffle = true;
			}
			else
			{
				shuffle = false;
			}
		}
		else
		{
			shuffle = false;
		}
		// Running is refused in the ocean, so water movement stays at speed 5.
		if (CharacterControlScript.Running () && CheckCollisionScript.CollisionWithTag (searchArray) != "Ocean")
		{
			moveSpeed = 10.0f;
			running = true;
		}
		else
		{
			moveSpeed = 5.0f;
			running = false;
		}
		// When CharacterControl forbids movement isWalking is false, so the coroutine is stopped
		// below.
		if (CharacterControlScript.MoveCharacter ())
		{
			if (Input.GetKey ("a") || Input.GetKey ("d") || Input.GetKey ("s") || Input.GetKey ("w"))
			{
				isWalking = true;
				MoveFunction ();
			}
			else
			{
				isWalking = false;
			}
		}
		else
		{
			isWalking = false;
		}
		//This if statement makes player not play the footstep sounds if the game is paused.
		if (!PauseMenu.paused)
		{
			PlayerWalkingSound ();
		}
		// Stored after the sound call; the coroutine reads it on its next step.
		currentTag = CheckCollisionScript.CollisionWithTag(searchArray);
	}
	public bool CharacterMoving ()
	{
		return isWalking;
	}
	 void GetRandomWaterSound( Transform transformation)
	{
		int iRand = 0;

		//Getting the distance of player from Ocean or Lake Center
		oceanDistance = Vector3.Distance(feetGO.transform.position, OceanGO.transform.position);

		// Bands: 12–25 plays level 4, 12 or less plays level 3, and 25 or more plays swimming;
		// e.g. 18 picks level 4.
		if (oceanDistance > 12f && oceanDistance < 25f)
		{
			do
			{
				iRand = Random.Range(0, waterWalkLevel4.Length);
			} while (iRand == lastResult && waterWalkLevel4.Length > 1);
			lastResult = iRand;
			AudioManager.Play(waterWalkLevel4[iRand], transformation, 0.3f, true, "Footstep");
		}
		else if (oceanDistance <= 12f)
		{
			do
			{
				iRand = Random.Range(0, waterWalkLevel3.Length); 
			} while (iRand == lastResult && waterWalkLevel3.Length > 1);
			lastResult = iRand;
			AudioManager.Play(waterWalkLevel3[iRand], transformation, 0.3f, true, "Footstep");
		}
		else
		{
			do
			{
				iRand = Random.Range(0, underWaterSwimming.Length); 
			} while (iRand == lastResult && underWaterSwimming.Length > 1);
			lastResult = iRand;
			AudioManager.Play(underWaterSwimming[iRand], transformation, true);
		}
	}

	void MoveFunction ()
	{
		// In gyro mode A and D turn the body at 3 × 20 = 60 degrees per second instead of
		// strafing.
		if (OscReceiver.usingGyro)
		{
			if (Input.GetKey ("d"))
			{
				transform.Rotate(new Vector3(0, 3, 0) * rotationSpeed * Time.deltaTime);
			}
			if (Input.GetKey ("a"))
			{
				transform.Rotate(-1 * new Vector3(0, 3, 0) * rotationSpeed * Time.deltaTime);
			}
		}
		else
		{
			if (Input.GetKey ("d"))
			{
				// Strafing uses 70% of moveSpeed: 3.5 units/s walking, 7 running.
				transform.Translate (Vector3.right * moveSpeed *0.7f * Time.deltaTime);
			}
			if (Input.GetKey ("a"))
			{
				transform.Translate (Vector3.right * -1 * moveSpeed * 0.7f * Time.deltaTime);
			}
		}
		if (Input.GetKey ("w"))
		{
			// Only forward uses full speed; combined keys add up without normalising.
			transform.Translate (Vector3.forward * moveSpeed  *  Time.deltaTime);
		}
		if (Input.GetKey ("s"))
		{
			transform.Translate (Vector3.forward * -1 * moveSpeed * 0.7f * Time.deltaTime);
		}

	}

	public void PlayerWalkingSound ()
	{
		// Stopping is checked before starting, so one call moves between the two states.
		if (isPlaying && !isWalking)
		{
			isPlaying = false;
			// Stopping by name works because the coroutine was started by the same name.
			StopCoroutine ("WalkSoundIterator");
		}
		if (!isPlaying && isWalking)
		{
			isPlaying = true;
			// Passing the feet transform places each footstep sound at the feet.
			StartCoroutine ("WalkSoundIterator", feetGO.transform);
		}
	}



	IEnumerator WalkSoundIterator (Transform transformation)
	{
		// Never exits by itself; only StopCoroutine in PlayerWalkingSound ends it.
		while (true)
		{
			switch(currentTag)
			{
			// Sand has run and walk sets only; shuffle gets the walk clips.
			case "Beach" :
			case "Beach/Transition" :
				if (rightFoot)
				{
					rightFoot = false;
					if (running)
					{
						AudioManager.Play (sandRunRight[Random.Range (0, sandRunRight.Length)], transformation, volume, true, "Footstep");
					}
					else
					{
						AudioManager.Play (sandWalkRight[Random.Range (0, sandWalkRight.Length)], transformation, volume, true, "Footstep");
					}
				}
				else
				{
					rightFoot = true;

					if (running)
					{
						AudioManager.Play (sandRunLeft[Random.Range (0, sandRunLeft.Length)], transformation, volume, true, "Footstep");
					}
					else
					{
						AudioManager.Play (sandWalkLeft[Random.Range (0, sandWalkLeft.Length)], transformation, volume, true, "Footstep");
					}
				}
				break;
			case "Ocean" :
				// Water steps do not toggle rightFoot.
				GetRandomWaterSound(transformation);
				break;
			case "Shed/Outside/Porch" :
			case "Shed/Inside/Floor" :
			case "Shed/Door" :
				if (rightFoot)
				{
					rightFoot = false;
					if (running)
					{
						AudioManager.Play (woodRunRight[Random.Range (0, woodRunRight.Length)], transformation, volume, true, "Footstep");
					}
					else if (shuffle)
					{
						AudioManager.Play(woodShuffle[Random.Range (0,woodShuffle.Length)], transformation, volume, true, "Footstep");
					}
					else
					{
						AudioManager.Play (woodWalkRight[Random.Range (0, woodWalkRight.Length)], transformation, volume, true, "Footstep");
					}
				}
				else
				{
					rightFoot = true;
					if (running)
					{
						AudioManager.Play (woodRunLeft[Random.Range (0, woodRunLeft.Length)], transformation, volume, true, "Footstep");
					} 
					else if (shuffle)
					{
						AudioManager.Play(woodShuffle[Random.Range (0,woodShuffle.Length)], transformation, volume, true, "Footstep");
					}
					else
					{
						AudioManager.Play (woodWalkLeft[Random.Range (0, woodWalkLeft.Length)], transformation, volume, true, "Footstep");
					}
				}
				break;
			// Gravel ignores gait and only alternates feet.
			case "Cave/Inside/Floor" :
			case "Cave/Door" :
			case "Radio Station/Outside/Dirt" :
				if (rightFoot)
				{
					rightFoot = false;
					AudioManager.Play (gravelWalkRight[Random.Range (0, gravelWalkRight.Length)], transformation, volume, true, "Footstep");
				}
				else
				{
					rightFoot = true;
					AudioManager.Play (gravelWalkLeft[Random.Range (0, gravelWalkLeft.Length)], transformation, volume, true, "Footstep");
				}
				break;
			case "Radio Station/Door" :
			case "Radio Station/Inside/Floor" :
				// Metal uses one set and leaves rightFoot as it is.
				AudioManager.Play (metalWalk[Random.Range (0, metalWalk.Length)], transformation, volume, true, "Footstep");
				break;
			// Lake, jungle, hill and any unmatched or null tag end up here; sprint is checked
			// before running.
			default :		
				if (rightFoot)
				{
					rightFoot = false;
					if (sprint)
					{
						AudioManager.Play (leavesSprintRight[Random.Range (0, leavesSprintRight.Length)], transformation, volume, true, "Footstep");
					}
					else if (running)
					{
						AudioManager.Play (leavesRunRight[Random.Range (0, leavesRunRight.Length)], transformation, volume, true, "Footstep");
					}
					else if (shuffle)
					{
						AudioManager.Play (leavesShuffle[Random.Range (0, leavesShuffle.Length)], transformation, volume, true, "Footstep");
					}
					else
					{
						AudioManager.Play (leavesWalkRight[Random.Range (0, leavesWalkRight.Length)], transformation, volume, true, "Footstep");
					}
				}
				else
				{
					rightFoot = true;
					if (sprint)
					{
						AudioManager.Play (leavesSprintLeft[Random.Range (0, leavesSprintLeft.Length)], transformation, volume, true, "Footstep");
					}
					else if (running)
					{
						AudioManager.Play (leavesRunLeft[Random.Range (0, leavesRunLeft.Length)], transformation, volume, true, "Footstep");
					}
					else if (shuffle)
					{
						AudioManager.Play (leavesShuffle[Random.Range (0, leavesShuffle.Length)], transformation, volume, true, "Footstep");
					}
					else
					{
						AudioManager.Play (leavesWalkLeft[Random.Range (0, leavesWalkLeft.Length)], transformation, volume, true, "Footstep");
					}
				}
				break;
			}
			// Step gaps: 0.28 s sprinting, 0.35 s running, 0.4 s walking, about 2.5 steps per
			// second.
			if (sprint)
			{
				yield return new WaitForSeconds (0.28f);
			}
			else if (running)
			{
				yield return new WaitForSeconds (0.35f);
			}
			else
			{
				yield return new WaitForSeconds (0.4f);
			}
		}
		
	}
}

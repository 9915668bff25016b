/*
 * Watches the player's location each frame and runs a drowning sequence. In the Ocean, 25 or more
 * units from the ocean sound object, the player is marked drowning: other sounds are silenced,
 * underwater loops and gasping clips play, and after 10 seconds the character is frozen and
 * killed. Returning to shallower water or leaving the Ocean before then plays a breath and a
 * splash and removes the loops.
 */
using UnityEngine;
using System;

public class DrowningScript : MonoBehaviour {
	
	private CheckCollision CheckCollisionScript;
	private CharacterControl CharacterControlScript;
	private SoundController SoundControllerScript;
	private GameObject PlayerGO;
	private GameObject OceanGO;
	
	public AudioClip underWater;
	public AudioClip splashDownSound;
	public AudioClip splashUpSound;
	public AudioClip hardBreath;
	public AudioClip drownSound;
	public AudioClip[] aboutToDrown;
	public AudioClip[] wavesUnderWater;
	
	/// <summary>
	/// Time.time when the current dive began. 0 means not under water, and CheckforDrowning only
	/// starts a dive while it is 0.
	/// </summary>
	private float timeUnderWater;
	/// <summary>
	/// Time.time after which the next gasping clip may play. It stays 0 until the first dive
	/// schedules it.
	/// </summary>
	private float lastTime;

	private bool dead;
	private bool drowning;
	private bool playedDrownSound;
	
	private int lastSound;
	private int underWaterIndex;
	
	private void Awake () {
		CheckCollisionScript = GameObject.Find("Character/charfeets").GetComponent<CheckCollision>();
		CharacterControlScript = GameObject.Find("Character").GetComponent<CharacterControl>();
		SoundControllerScript = GameObject.Find("Character").GetComponent<SoundController>();
		PlayerGO = GameObject.Find("Character");
		OceanGO = GameObject.Find("World/Ocean/Sound");
	}
	
	private void Update () {
		CheckforDrowning();
		DrowningSounds();
	}
	
	private void CheckforDrowning () {
		// Because && binds tighter than ||, the else branch covers shallow ocean or any other
		// location. During a dive in deep water neither branch fires, so drowning stays true.
		if (timeUnderWater == 0 && CheckCollisionScript.GetLocation() == "Ocean" && Vector3.Distance(PlayerGO.transform.position, OceanGO.transform.position) >= 25) {
			drowning = true;
		}else if (CheckCollisionScript.GetLocation() == "Ocean" && Vector3.Distance(PlayerGO.transform.position, OceanGO.transform.position) < 25 || CheckCollisionScript.GetLocation() != "Ocean") {
				if (drowning) {
					// Cuts off any gasp still playing before the surfacing sounds.
					if (GameObject.Find(AudioManager.GetSoundGOName(aboutToDrown[lastSound])) != null) {
						Destroy(GameObject.Find(AudioManager.GetSoundGOName(aboutToDrown[lastSound])));
					}
					AudioManager.Play(hardBreath, PlayerGO.transform, 0.5f, false);
					AudioManager.Play(splashUpSound, PlayerGO.transform, 0.5f, false);
					drowning = false;
				}
		}
	}
	
	private void DrowningSounds () {
		if (dead) {
			// The freeze happens only while MoveCharacter reports true. Die is called on every
			// frame once dead.
			if (CharacterControlScript.MoveCharacter()) {
				CharacterControlScript.FrezeCharacter("Drown");
			}
			CharacterControlScript.Die();
			// The death sound waits until the last gasping clip's object is gone, and it plays
			// only once.
			if (!playedDrownSound && GameObject.Find(AudioManager.GetSoundGOName(aboutToDrown[lastSound])) == null) {
				playedDrownSound = true;
				AudioManager.Play(drownSound, PlayerGO.transform, 0.5f, false, "Drowning");
			}
		} else if (drowning) {
			SoundControllerScript.Silence(true);
			if (timeUnderWater == 0) {
				timeUnderWater = Time.time;
			}
			if (GameObject.Find(AudioManager.GetSoundGOName(underWater)) == null) {
				AudioManager.Play(underWater, PlayerGO.transform, 0.5f, true, false, "Drowning");
				AudioManager.Play(splashDownSound, PlayerGO.transform, 0.5f, false, false, "Drowning");
				// The pre-increment means the first dive plays wave clip 1, not 0. With three
				// clips the dives play 1, 2, 0.
				if (++underWaterIndex == wavesUnderWater.Length) {
					underWaterIndex = 0;
				}
				AudioManager.Play(wavesUnderWater[underWaterIndex], OceanGO.transform, 0.5f, true, false, "Drowning");
				AudioManager.AddLowPassFilter(wavesUnderWater[underWaterIndex], 1500);
			}
			// The first dive waits 1 to 2 seconds before any gasp. While a gasp is still playing
			// the deadline keeps moving forward, so the next gasp starts 0.5 to 2 seconds after
			// the previous one ends.
			if (lastTime == 0) {
				lastTime = Time.time + UnityEngine.Random.Range(1f, 2f);
			} else if (GameObject.Find(AudioManager.GetSoundGOName(aboutToDrown[lastSound])) != null) {
				lastTime = Time.time + UnityEngine.Random.Range(0.5f, 2f);
			} else if (lastTime < Time.time) {
				lastSound++;
				if (lastSound == aboutToDrown.Length) {
					lastSound = 0;
				}
				lastTime = Time.time + UnityEngine.Random.Range(0.5f, 3f);
				AudioManager.Play(aboutToDrown[lastSound], PlayerGO.transform, 0.5f, false, false, "Drowning");
			}
			// Death comes ten seconds into the dive: a dive that started at 42.0 ends in death on
			// the first frame after 52.0.
			if (timeUnderWater + 10 < Time.time) {
				dead = true;
			}
		} else if (!drowning) {
			SoundControllerScript.Silence(false);
			timeUnderWater = 0;
			// Surfacing re-enables other sounds and removes the underwater and wave loops, found
			// by their sound object names.
			if (GameObject.Find(AudioManager.GetSoundGOName(underWater)) != null) {
				Destroy(GameObject.Find(AudioManager.GetSoundGOName(underWater)));
			}
			if (GameObject.Find(AudioManager.GetSoundGOName(wavesUnderWater[underWaterIndex])) != null) {
				Destroy(GameObject.Find(AudioManager.GetSoundGOName(wavesUnderWater[underWaterIndex])));
			}
		}
	}
}

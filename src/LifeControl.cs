/*
 * Tracks the player's health and turns it into audio feedback. changeHealth applies damage or
 * healing: at zero or below it kills and freezes the character, otherwise it screams on damage or
 * caps healing at 100. Each frame Update runs heartbeat, breathing and regeneration in that order,
 * then removes any leftover heartbeat once the character is dead. Whether the heartbeat is playing
 * is judged by finding the scene object whose name AudioManager gives that clip. lastHit ties
 * damage to regeneration.
 */
using UnityEngine;

public class LifeControl : MonoBehaviour {

	private CharacterSounds CharacterSoundsScript;
	private	CharacterControl CharacterControlScript;
	public	AudioClip heartbeatSound;
	public	AudioClip chewingSounds;
	public	AudioClip[] deadSound;
	public	AudioClip[] fallSound;
	public	int health = 100;
	public float regenerateRate = 3f;
	/// <summary>
	/// Time of the latest damage; it stays 0 until the first hit, which keeps regeneration off
	/// until then.
	/// </summary>
	private float lastHit;
	private float pitchLevel;

	void Awake ()
	{
		// Both references come from scene names; if either object is missing, GetComponent is
		// called on null and throws.
		CharacterSoundsScript = GameObject.Find ("Main Camera").GetComponent <CharacterSounds>();
		CharacterControlScript = GameObject.Find ("Character").GetComponent <CharacterControl> ();
	}

	public void changeHealth (int amount)
	{
		changeHealth (amount, null);
	}

	/// <summary>
	/// amount 0 changes nothing but can still clamp; hurtBy matters only on death.
	/// </summary>
	public void changeHealth (int amount, string hurtBy)
	{
		health += amount;
		// Health is not reset here; changeHeartbeat later sees the value at or below zero, plays
		// the death sounds and restores 100.
		if (health <= 0)
		{
			CharacterControlScript.Die ();
			CharacterControlScript.FrezeCharacter ("Dead");
			if(hurtBy == "Velicoraptor")
			{
				AudioManager.Play(chewingSounds, transform, 0.7f, false);
			}
		}
		else
		{
			if (amount < 0)
			{
				// Recording the hit time restarts the regeneration delay.
				lastHit = Time.time;
				CharacterSoundsScript.Scream ();
			}
			else if (health > 100){
				// Example: 99 + 2 = 101 is clamped to 100.
				health = 100;
			}
		}
		
	}
	void Update ()
	{
		changeHeartbeat ();
		changeBreath ();
		regenerateHealth ();

		if (CharacterControlScript.Dead () && GameObject.Find (AudioManager.GetSoundGOName( heartbeatSound )))
		{

			Destroy (GameObject.Find (AudioManager.GetSoundGOName( heartbeatSound )));
		}
	}

	void changeHeartbeat ()
	{
		if (health < 100 && health > 0 && !GameObject.Find (AudioManager.GetSoundGOName( heartbeatSound )))
		{
			AudioManager.Play (heartbeatSound, transform, true, false, 0.2f);
		}
		else if (health == 100 && GameObject.Find (AudioManager.GetSoundGOName( heartbeatSound )))
		{
			// At full health the loop is switched off rather than stopped, so the current beat
			// finishes and the isPlaying check below destroys it.
			GameObject.Find (AudioManager.GetSoundGOName( heartbeatSound )).audio.loop = false;
		}
		else if (health <= 0)
		{
			Destroy (GameObject.Find (AudioManager.GetSoundGOName( heartbeatSound )));
			AudioManager.Play (deadSound[Random.Range (0,deadSound.Length)], transform, false);
			AudioManager.Play (fallSound[Random.Range (0,fallSound.Length)], transform, 1f, false, false, "Sound");
			// Resetting to 100 makes this branch run once per death.
			health = 100;
		}

		if (GameObject.Find (AudioManager.GetSoundGOName( heartbeatSound )) && !GameObject.Find (AudioManager.GetSoundGOName( heartbeatSound )).audio.isPlaying)
		{
			Destroy (GameObject.Find (AudioManager.GetSoundGOName( heartbeatSound )));
		}
		// Works out to 1 + (75 - health) / 100: health 100 gives 0.75, 75 gives 1.0, 25 gives 1.5.
		pitchLevel = 1 + (150 - health - 75)/100f;

		if (GameObject.Find (AudioManager.GetSoundGOName( heartbeatSound )))
		{
			GameObject.Find (AudioManager.GetSoundGOName( heartbeatSound )).audio.pitch = pitchLevel;
		}
		
	}
	void changeBreath ()
	{
		// Stages: 76–99 gives 1, 51–75 gives 2, 26–50 gives 3, 1–25 gives 4, and full health or
		// death gives 0.
		if (health < 100 && health > 75)
		{
			CharacterSoundsScript.SetBreathStage (1);
		}
		else if (health <= 75 && health > 50)
		{
			CharacterSoundsScript.SetBreathStage (2);
		}
		else if (health <= 50 && health > 25)
		{
			CharacterSoundsScript.SetBreathStage (3);
		}
		else if (health <= 25 && health > 0)
		{
			CharacterSoundsScript.SetBreathStage (4);
		}
		else
		{
			CharacterSoundsScript.SetBreathStage (0);
		}
	}

	void regenerateHealth ()
	{
		if (lastHit + regenerateRate < Time.time && health < 100 && lastHit != 0)
		{
			// Moving lastHit to 0.5 s before the deadline spaces later steps 0.5 s apart; with
			// rate 3, a hit at t=10 heals +2 after t=13, then about every 0.5 s.
			lastHit = Time.time - regenerateRate + 0.5f;
			changeHealth (2);
		}
	}
}

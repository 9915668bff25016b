/*
 * Controls the volume of the area ambience around the character. Each Update reads the location
 * from CheckCollision and rebuilds soundArray from objects tagged with any location name. It gives
 * them AudioScript and, in most cases, AngleCalculator components, and MuteSounds then sets each
 * sound's volume for the current area. SetVolume, called from outside, crossfades Jungle against
 * the current area, or Beach against Ocean, through Fade and BeachFade. The global AudioListener
 * volume starts at 0, fades in to 1, and fades out after death or at stage 6.
 */
using System;
using UnityEngine;

public class SoundController : MonoBehaviour
{
	private CheckCollision CheckCollisionScript;
	private CharacterControl CharacterControlScript;

	/// <summary>
	/// Crossfade position in the range 0..1, computed by SetVolume. The door branch of Fade
	/// overwrites it with its remapped value.
	/// </summary>
	private float theVolume;
	/// <summary>
	/// Time of the last global volume step, which is 0 before the first FadeIn.
	/// </summary>
	private float lastFade;

	private bool silence;
	private bool beachTransition;

	private string currentLocation;

	/// <summary>
	/// Filled entries occupy slots 0..Length-2, and the last slot is always null.
	/// </summary>
	private GameObject[] soundArray = new GameObject[1];

	public void Silence(bool Value)
	{
		silence = Value;
	}

	void Awake ()
	{
		CheckCollisionScript = GameObject.Find("Character/charfeets").GetComponent<CheckCollision>();
		CharacterControlScript = GameObject.Find("Character").GetComponent<CharacterControl>();

		// Starts silent so that FadeIn can ramp up the whole mix.
		AudioListener.volume = 0;
	}

	void Update()
	{
		currentLocation = CheckCollisionScript.GetLocation();

		if (currentLocation == "Beach" && CheckCollisionScript.CollisionWith("Transition"))
			beachTransition = true;
		else
			beachTransition = false;

		// Keeps the BackgroundSounds group on the character every frame.
		GameObject.Find("BackgroundSounds").transform.position = GameObject.Find("Character").transform.position;

		GetSounds();

		MuteSounds();

		// Fades out after death or at stage 6. Otherwise it fades in and clamps at 1 in case a
		// step overshoots.
		if (CharacterControlScript.Dead() || CharacterControlScript.CheckStage() == 6)
			FadeOut();
		else if (AudioListener.volume < 1)
			FadeIn();
		else if (AudioListener.volume > 1)
			AudioListener.volume = 1;
	}

	/// <summary>
	/// The list is cleared and rebuilt on each call, so objects that no longer carry a location tag
	/// drop out.
	/// </summary>
	private void GetSounds()
	{
		ClearArray();

		foreach (string location in CheckCollisionScript.GetLocations())
		{
			AddSound(GameObject.FindGameObjectsWithTag(location));
		}
	}

	/// <summary>
	/// sound.audio is the object's AudioSource. Objects tagged Sound, Music and Dialogue are paused
	/// along with the area sounds.
	/// </summary>
	public void Pause()
	{
		GetSounds();

		foreach (GameObject sound in soundArray)
		{
			if (sound != null)
				sound.audio.Pause();
		}

		foreach (GameObject sound in GameObject.FindGameObjectsWithTag("Sound"))
		{
			sound.audio.Pause();
		}

		foreach (GameObject sound in GameObject.FindGameObjectsWithTag("Music"))
		{
			sound.audio.Pause();
		}

		foreach (GameObject sound in GameObject.FindGameObjectsWithTag("Dialogue"))
		{
			sound.audio.Pause();
		}
	}

	public void UnPause()
	{
		GetSounds();

		foreach (GameObject sound in soundArray)
		{
			if (sound != null)
				sound.audio.Play();
		}

		foreach (GameObject sound in GameObject.FindGameObjectsWithTag("Sound"))
		{
			sound.audio.Play();
		}

		foreach (GameObject sound in GameObject.FindGameObjectsWithTag("Music"))
		{
			sound.audio.Play();
		}

		foreach (GameObject sound in GameObject.FindGameObjectsWithTag("Dialogue"))
		{
			sound.audio.Play();
		}
	}

	/// <summary>
	/// Rules are tried in order and the first match wins. Silence zeroes every sound. In the Shed
	/// or Radio Station, Jungle sounds play at 25% of maxVolume through a 1000 Hz low-pass filter.
	/// Sounds under a Fence parent play at full volume in Jungle, Beach or Ocean. At the Ocean,
	/// Beach sounds play at full volume, and those under Ocean become 2D with full spread. Any
	/// other sound plays at full volume only when its tag equals the location.
	/// </summary>
	public void MuteSounds()
	{
		foreach (GameObject sound in soundArray)
		{
			if (sound != null)
			{
				if (silence)
				{
					sound.audio.volume = 0;
					sound.GetComponent<AudioScript>().currentVolume = 0;
				}
				else if ((currentLocation == "Shed" || currentLocation == "Radio Station") && sound.tag == "Jungle")
				{
					sound.audio.volume = sound.GetComponent<AudioScript>().maxVolume * 0.25f;
					sound.GetComponent<AudioScript>().currentVolume = sound.audio.volume;
					if (sound.GetComponent<AudioLowPassFilter>() == null)
					{
						sound.AddComponent<AudioLowPassFilter>();
					}
					sound.GetComponent<AudioLowPassFilter>().cutoffFrequency = 1000;
				}
			    else if (CheckCollisionScript.GameObjectPathContains(sound, "Fence") && (currentLocation == "Jungle" || currentLocation == "Beach" || currentLocation == "Ocean"))
				{
					sound.audio.volume = sound.GetComponent<AudioScript>().maxVolume;
					sound.GetComponent<AudioScript>().currentVolume = sound.audio.volume;
				}
				else if (currentLocation == "Ocean" && sound.tag == "Beach")
				{
					sound.audio.volume = sound.GetComponent<AudioScript>().maxVolume;
					sound.GetComponent<AudioScript>().currentVolume = sound.audio.volume;
					if (CheckCollisionScript.GameObjectPathContains(sound, "Ocean"))
					{
						sound.audio.panLevel = 0;
						sound.audio.spread = 1;
					}
				}
				else
				{
					if (sound.tag != currentLocation)
					{
						sound.GetComponent<AudioScript>().currentVolume = 0;
						sound.audio.volume = 0;
					}
					else
					{
						sound.audio.volume = sound.GetComponent<AudioScript>().maxVolume;
						sound.GetComponent<AudioScript>().currentVolume = sound.audio.volume;
					}

					sound.audio.panLevel = 1;
					sound.audio.spread = 0;

					// Back in the Jungle, outside the Intro level, leftover low-pass filters are
					// removed from sounds that have no AngleCalculator.
					if (Application.loadedLevelName != "Intro" && currentLocation == "Jungle" && sound.GetComponent<AngleCalculator>() == null)
					{
						if (sound.GetComponent<AudioLowPassFilter>() != null)
						{
							Destroy(sound.GetComponent<AudioLowPassFilter>());
						}
					}
				}
			}
		}
	}

	private void AddSound(GameObject[] sounds)
	{
		foreach (GameObject sound in sounds)
		{
			AddSound(sound);
		}
	}

	/// <summary>
	/// Adds each sound only once. For sounds outside the Character and BackgroundSounds
	/// hierarchies, Porch loses its directional components while the character is in the Shed.
	/// Other sounds gain an AngleCalculator unless tagged Sound, Beach, Ocean or Footstep. Every
	/// listed sound gets an AudioScript, because MuteSounds and Fade read its maxVolume.
	/// </summary>
	private void AddSound(GameObject sound)
	{
		if (CheckArray(sound) == -1)
		{
			soundArray[soundArray.Length - 1] = sound;
			Array.Resize(ref soundArray, soundArray.Length + 1);

			if (!CheckCollisionScript.GameObjectPathContains(sound, "Character") && !CheckCollisionScript.GameObjectPathContains(sound, "BackgroundSounds"))
			{
				if (currentLocation == "Shed" && sound.name == "Porch")
				{
					if (sound.GetComponent<AngleCalculator>() != null)
					{
						Destroy(sound.GetComponent<AngleCalculator>());
                        Destroy(sound.GetComponent<AudioHighPassFilter>());
						Destroy(sound.GetComponent<AudioLowPassFilter>());
					}
				}
				else if (sound.GetComponent<AngleCalculator>() == null && sound.tag != "Sound" && sound.tag != "Beach" && sound.tag != "Ocean" && sound.tag != "Footstep")
				{
					sound.AddComponent<AngleCalculator>();
				}
			}

			if (sound.GetComponent<AudioScript>() == null)
			{
				sound.AddComponent<AudioScript>();
			}
		}
	}

	public void RemoveSound(GameObject[] sounds)
	{
		foreach (GameObject sound in sounds)
		{
			RemoveSound(sound);
		}
	}

	/// <summary>
	/// Moves the last filled entry into the freed slot, shrinks the array, and nulls the new end
	/// slot, so order is not kept.
	/// </summary>
	public void RemoveSound(GameObject sound)
	{
		if (CheckArray(sound) != -1)
		{
			soundArray[CheckArray(sound)] = soundArray[soundArray.Length - 2];
			Array.Resize(ref soundArray, soundArray.Length - 1);
			soundArray[soundArray.Length - 1] = null;
		}
	}

	private int CheckArray(GameObject sound)
	{
		if (soundArray[0] != null)
		{
			for (int i = 0; i <= soundArray.Length - 2; i++)
			{
				if (sound == soundArray[i])
				{
					return i;
				}
			}
		}

		return -1;
	}

	private int CheckArray(string tag)
	{
		if (soundArray[0] != null)
		{
			for (int i = 0; i <= soundArray.Length - 2; i++)
			{
				if (tag == soundArray[i].tag)
				{
					return i;
				}
			}
		}

		return -1;
	}

	private void ClearArray()
	{
		Array.Resize(ref soundArray, 1);
		soundArray[0] = null;
	}

	/// <summary>
	/// Crossfades by theVolume. In the default case Jungle sounds get maxVolume * v and
	/// current-area sounds get maxVolume * (1 - v), so v = 0.25 gives 25% Jungle and 75% area.
	/// </summary>
	private void Fade(bool doorSound)
	{
		float newVolume;

		// During the beach transition, sounds under a PlayingAudio parent always follow theVolume.
		// Other sounds follow it only when their parent and grandparent names pass these checks,
		// and Jungle sounds get the opposite share.
		if (beachTransition)
		{
			foreach (GameObject sound in GameObject.FindGameObjectsWithTag(currentLocation))
			{
				newVolume = sound.GetComponent<AudioScript>().maxVolume;

				if (sound.transform.parent.name != "PlayingAudio")
				{
					if ((sound.transform.parent.transform.parent.name != "World" && sound.transform.parent.name != "Ocean") || (sound.transform.parent.name != "Sound" && sound.tag == "Jungle"))
					{
						sound.audio.volume = newVolume * theVolume;
					}
				}
				else
				{
					sound.audio.volume = newVolume * theVolume;
				}
			}

			foreach (GameObject sound in GameObject.FindGameObjectsWithTag("Jungle"))
			{
				newVolume = sound.GetComponent<AudioScript>().maxVolume;

				if (sound.transform.parent.name != "PlayingAudio")
				{
					if (sound.transform.parent.transform.parent.name != "World" && sound.transform.parent.name != "Ocean" && sound.transform.parent.name != "Sound" && sound.tag == "Jungle")
					{
						sound.audio.volume = newVolume - (newVolume * theVolume);
					}
				}
				else
				{
					sound.audio.volume = newVolume * theVolume;
				}
			}
		}
		else if (doorSound)
		{
			// Door fades remap v from 0..1 to 0.5..1 and store the result. The cutoff then runs
			// from 1000 Hz at v = 0.5 to 5000 Hz at v = 1, because (1.5 - 1) / 5 * 40000 = 4000
			// and 9000 - 4000 = 5000.
			theVolume = (theVolume/2)+0.5f;
			float lowpassCutoff = 9000.0f - ((1.5f - theVolume) / 5) * 40000;

			foreach (GameObject sound in GameObject.FindGameObjectsWithTag("Jungle"))
			{
				newVolume = sound.GetComponent<AudioScript>().maxVolume;

				sound.audio.volume = newVolume * theVolume;

				if (!sound.GetComponent<AudioLowPassFilter>())
				{
					sound.AddComponent<AudioLowPassFilter>();
				}
				sound.GetComponent<AudioLowPassFilter>().cutoffFrequency = lowpassCutoff;

				// Porch moves from full 2D spread at v = 0.5 to positional at v = 1, scaled by its
				// maxVolume.
				if (currentLocation == "Shed" && sound.name == "Porch")
				{
					sound.audio.panLevel = ((theVolume - 0.5f)*2) * newVolume;
					sound.audio.spread = 1 - ((theVolume - 0.5f)*2) * newVolume;
				}
			}

			foreach (GameObject sound in GameObject.FindGameObjectsWithTag(currentLocation))
			{
				newVolume = sound.GetComponent<AudioScript>().maxVolume;

				// Area sounds run from full volume at v = 0.5 down to half volume at v = 1.
				sound.audio.volume = (1.5f - theVolume) * newVolume;
			}
		}
		else
		{
			foreach (GameObject sound in GameObject.FindGameObjectsWithTag("Jungle"))
			{
				newVolume = sound.GetComponent<AudioScript>().maxVolume;

				sound.audio.volume = newVolume * theVolume;
			}

			foreach (GameObject sound in GameObject.FindGameObjectsWithTag(currentLocation))
			{
				newVolume = sound.GetComponent<AudioScript>().maxVolume;

				sound.audio.volume = newVolume - (newVolume * theVolume);
			}
		}
	}

	/// <summary>
	/// Beach sounds get maxVolume * v and Ocean sounds get maxVolume * (1 - v). Beach sounds under
	/// Ocean move from spread to positional as v goes from 0.5 to 1.
	/// </summary>
	private void BeachFade()
	{
		float newVolume;

		foreach (GameObject sound in GameObject.FindGameObjectsWithTag("Beach"))
		{
			newVolume = sound.GetComponent<AudioScript>().maxVolume;
			sound.audio.volume = newVolume * theVolume;

			if (CheckCollisionScript.GameObjectPathContains(sound, "Ocean"))
			{
				sound.audio.panLevel = ((theVolume - 0.5f) * 2) * newVolume;
				sound.audio.spread = 1 - ((theVolume - 0.5f) * 2) * newVolume;
			}
		}

		foreach (GameObject sound in GameObject.FindGameObjectsWithTag("Ocean"))
		{
			newVolume = sound.GetComponent<AudioScript>().maxVolume;

			sound.audio.volume = newVolume * (1-theVolume);
		}
	}

	/// <summary>
	/// A negative total selects the beach-ocean fade: theVolume = -volume / 3, and BeachFade runs
	/// only when -volume is strictly between 1 and 3. For example, volume -1.5 gives 0.5, which is
	/// half Beach and half Ocean. Otherwise theVolume = (volume + 1) / (2 * total), raised by 0.5
	/// on the Beach and clamped to 0..1. For example, volume 1 and total 4 give 0.25, or 0.75 on
	/// the Beach.
	/// </summary>
	public void SetVolume(float volume, float total, bool doorSound)
	{
		if (total < 0)
		{
			theVolume = (volume * -1) / 3;
			if (volume * -1 < 3 && volume * -1 > 1)
			{
				BeachFade();
			}
		}
		else
		{
			if (CheckCollisionScript.GetLocation() == "Beach")
			{
				theVolume = (volume+1) / (2*total) + 0.5f;
			}
			else
			{
				theVolume = (volume+1) / (2*total);
			}

			if (theVolume < 0)
				theVolume = 0;
			else if (theVolume > 1)
				theVolume = 1;

			Fade(doorSound);
		}
	}

	/// <summary>
	/// Steps by 0.01 at most once every 0.1 s, so a full fade from 0 takes about 10 s. Setting
	/// lastFade to 1 on the first call holds the first step until Time.time passes 1.1 s.
	/// </summary>
	private void FadeIn()
	{
		if (lastFade == 0)
		{
			lastFade = 1;
		}
		if (lastFade + 0.1f < Time.time)
		{
			AudioListener.volume += 0.01f;
			lastFade = Time.time;
		}
	}

	/// <summary>
	/// Uses the same step size and pace as FadeIn, but downward.
	/// </summary>
	private void FadeOut()
	{
		if (lastFade + 0.1f < Time.time)
		{
			AudioListener.volume -= 0.01f;
			lastFade = Time.time;
		}
	}
}

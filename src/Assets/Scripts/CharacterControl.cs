/*
 * Tracks the player character's state: whether it may move or run, whether it is dead, which story
 * stage it has reached, and the audio cues tied to those states. Movement is blocked while any
 * freeze reason is held in reasonsArray. Awake adds an "Intro" reason, and Update drops it once
 * the intro clip's audio object is gone. Die records the time, stops the raptor sounds and counts
 * deaths in a static field that survives the level reload Update triggers 15 s later, so later
 * runs play the short intro.
 */
using UnityEngine;

public class CharacterControl : MonoBehaviour
{
	public AudioClip keycardFoundRadioStation;
	public AudioClip keycardFoundFence;
	public AudioClip introsequence;
	public AudioClip introsequenceShort;
	public AudioClip deadMusic;

	public bool EnableIntro;

	private bool canMove = true;
	private bool run;
	private bool canRun = true;
	private bool dead;
	private bool playSound;
	private bool firstrun = true;

	/// <summary>
	/// Story progress that other scripts read through CheckStage. GotKeyCard sets it to 1 or 4, and
	/// SetStage can set any value.
	/// </summary>
	private int stage;

	private string headFrozen;
	/// <summary>
	/// Freeze reasons are packed from index 0 and followed by one trailing null slot. An empty list
	/// is the single element {null}, so a null at index 0 means no reason is held.
	/// </summary>
	private string[] reasonsArray = new string[1];

	private float deadTime;

	private CaveControl CaveControlScript;

	/// <summary>
	/// Static, so it keeps its count when Update reloads the level after a death.
	/// </summary>
	static int deadCounter = 0;

	void Awake ()
	{
		// Only the Game level looks up the cave controller and runs the intro.
		if (Application.loadedLevelName == "Game")
		{
			CaveControlScript = GameObject.Find("Audio Zones/Cave").GetComponent<CaveControl>();

			if (EnableIntro)
			{
				FrezeCharacter("Intro");

				if (deadCounter == 0)
				{
					AudioManager.Play(introsequence, transform, false, "Sound");
				}
				else if (EnableIntro && deadCounter > 0)
				{
					AudioManager.Play(introsequenceShort, transform, false, "Sound");
				}
			}
		}
	}

	void Update ()
	{
		if (EnableIntro)
		{
			// The clip's audio object is looked up by the name "Audio: " plus the clip name, and
			// once it is gone the intro is over. firstrun makes this unfreeze happen only once.
			if (deadCounter == 0 && !GameObject.Find("Audio: "+introsequence.name) && firstrun)
			{
				UnFrezeCharacter("Intro");
				firstrun = false;
			}
            else if (deadCounter > 0 && !GameObject.Find("Audio: "+introsequenceShort.name) && firstrun)
            {
                UnFrezeCharacter("Intro");
                firstrun = false;
            }
		}

		if (reasonsArray[0] == null)
			canMove = true;
		else
			canMove = false;
		
		if (Input.GetKey(KeyCode.LeftShift) && canRun)
			run = true;
		else
			run = false;

		
		// At stage 1, with playSound set by GotKeyCard("RadioStation"), the radio-station line
		// waits until the cave's deadGuy clip is no longer playing, then plays once.
		if (playSound && stage == 1 && GameObject.Find(AudioManager.GetSoundGOName(CaveControlScript.deadGuy)) == null)
		{
			playSound = false;
			AudioManager.Play(keycardFoundRadioStation, GameObject.Find("Character").transform, false);
		}

		// deadTime stays 0 until Die, so these branches run only after death: from 2 s the death
		// music starts if it is not already playing, and after 15 s the level reloads. For
		// example, a death at 40 s gives music from 42 s and a reload after 55 s.
		if (deadTime != 0 && deadTime + 15 < Time.time)
		{
			Application.LoadLevel(Application.loadedLevel);
		}
        else if (deadTime != 0 && deadTime + 2 < Time.time)
        {
            if (GameObject.Find(AudioManager.GetSoundGOName(deadMusic)) == null)
            {
                AudioManager.Play(deadMusic, GameObject.Find("Character").transform, 1f, false, false, "Music");
            }
        }
    }

	public void Die()
	{
		if (!dead)
		{
			dead = true;
			deadTime = Time.time;

			// Every child of the Velicoraptors object must carry a VelicoraptorSound, and both of
			// its emitters are stopped.
			foreach (Transform velicoraptor in GameObject.Find("Velicoraptors").transform)
			{
				velicoraptor.GetComponent<VelicoraptorSound>().StopEmitLimited();
				velicoraptor.GetComponent<VelicoraptorSound>().StopEmit();
			}

			deadCounter++;

			print("DEAD!");
		}
	}

	public bool Dead()
	{
		return dead;
	}

    public bool MoveCharacter()
    {
        return canMove;
    }

	public bool Running()
	{
		if (run)
			return true;

		return false;
	}

	public void AbilityToRun(bool ableToRun)
	{
		if (ableToRun)
			canRun = true;
		else
			canRun = false;
	}

	/// <summary>
	/// Clears the head freeze only if this reason set it, then drops the reason. An unknown reason
	/// changes nothing.
	/// </summary>
	public void UnFrezeCharacter(string reason)
	{
		if (headFrozen == reason)
			headFrozen = null;

		RemoveFromArray(reason);
	}

	public void FrezeCharacter(string reason, bool frezeHead)
	{
		headFrozen = reason;

		AddToArray(reason);
	}

	public void FrezeCharacter(string reason)
	{
		AddToArray(reason);
	}

    /// <summary>
    /// Writes into the trailing null slot, then grows by one to make a new null slot. Duplicates
    /// are ignored. For example, {null} becomes {"Intro", null}.
    /// </summary>
    private void AddToArray(string reason)
    {
        if (CheckArray(reason) == -1)
        {
            reasonsArray[reasonsArray.Length - 1] = reason;
            System.Array.Resize(ref reasonsArray, reasonsArray.Length + 1);
        }
    }

    /// <summary>
    /// Shifts later entries down over the match and shrinks by one. For example, {"A", "B", null}
    /// with A removed becomes {"B", null}.
    /// </summary>
    private void RemoveFromArray(string reason)
    {
        if (CheckArray(reason) != -1)
        {
			int i = CheckArray(reason);
			
			do
			{
				reasonsArray[i] = reasonsArray[i+1];
				i++;
			}
			while (i+1 < reasonsArray.Length);
			
			System.Array.Resize(ref reasonsArray, reasonsArray.Length - 1);
        }
    }

    /// <summary>
    /// Returns the index of the reason among the filled slots 0..Length-2, or -1 when no reasons
    /// are held or this one is absent.
    /// </summary>
    public int CheckArray(string reason)
    {
        if (reasonsArray[0] != null)
        {
            for (int i = 0; i <= reasonsArray.Length - 2; i++)
            {
                if (reason == reasonsArray[i])
                {
                    return i;
                }
            }
        }

        return -1;
    }

    private void ClearArray()
    {
        System.Array.Resize(ref reasonsArray, 1);
        reasonsArray[0] = null;
    }

	/// <summary>
	/// RadioStation sets stage 1 and leaves its line for Update to play. Fence sets stage 4 and
	/// plays its line at once at 0.25 volume. Any other key only logs.
	/// </summary>
	public void GotKeyCard(string key)
	{
		if (key == "RadioStation")
		{
			stage = 1;
			playSound = true;
		}
		else if (key == "Fence")
		{
			stage = 4;
			AudioManager.Play(keycardFoundFence, GameObject.Find("Character").transform, 0.25f, false, false, "Dialogue");
		}

		print("Got keycard: "+key);
	}

	public int CheckStage()
	{
		return stage;
	}

	public void SetStage(int newStage)
	{
		stage = newStage;
	}
}

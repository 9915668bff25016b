/*
 * Plays the character's breathing and hurt sounds. Update loops random clips from the breath array
 * chosen by SetBreathStage, starting a new one only when the previous clip's audio object is gone.
 * Once CharacterControl reports death, Update destroys that object instead. Stage 0, the starting
 * value, plays no breathing.
 */
using UnityEngine;

public class CharacterSounds : MonoBehaviour
{
	public AudioClip[] breathStage1;
	public AudioClip[] breathStage2;
	public AudioClip[] breathStage3;
	public AudioClip[] breathStage4;

	public AudioClip[] hurtSounds;

	private CharacterControl CharacterControlScript;

	private int breatheStage;
	private int lastPlayedBreath;
	private int tempLastPlayedBreath;
	private int lastHurt;

	private string lastPlayedBreathName;


	void Awake ()
	{
		CharacterControlScript = GameObject.Find("Character").GetComponent<CharacterControl>();
	}

	void Update ()
	{
		if (!CharacterControlScript.Dead())
		{
			switch (breatheStage)
			{
			case 1:
				EmitSound(breathStage1);
				break;
			case 2:
				EmitSound(breathStage2);
				break;
			case 3:
				EmitSound(breathStage3);
				break;
			case 4:
				EmitSound(breathStage4);
				break;
			}
		}
		else if (GameObject.Find(lastPlayedBreathName) != null)
		{
			Destroy(GameObject.Find(lastPlayedBreathName));
		}
	}

	/// <summary>
	/// Picks a random index, drawing again while it equals the previous one unless the array holds
	/// a single clip. With three clips and a previous index of 1, only 0 or 2 can follow.
	/// </summary>
	private void EmitSound(AudioClip[] soundArray)
	{
		if (GameObject.Find(lastPlayedBreathName) == null)
		{
			do
			{
				tempLastPlayedBreath = Random.Range(0, soundArray.Length);
			}
			while (tempLastPlayedBreath == lastPlayedBreath && soundArray.Length > 1);

			lastPlayedBreath = tempLastPlayedBreath;

			AudioManager.Play(soundArray[lastPlayedBreath], transform, false);
			lastPlayedBreathName = "Audio: "+soundArray[lastPlayedBreath].name;

		}
	}

	public void SetBreathStage(int newStage)
	{
		breatheStage = newStage;
	}

	/// <summary>
	/// Screams only when the last hurt clip is not playing, choosing a different clip by the same
	/// rule as EmitSound.
	/// </summary>
	public void Scream()
	{
		if (GameObject.Find(AudioManager.GetSoundGOName(hurtSounds[lastHurt])) == null)
		{
			int tempLastHurt;
			do
			{
				tempLastHurt = Random.Range(0, hurtSounds.Length);
			}
			while (tempLastHurt == lastHurt && hurtSounds.Length > 1);

			lastHurt = tempLastHurt;

			AudioManager.Play(hurtSounds[lastHurt], transform, false);
		}
	}

	public bool IsScreaming()
	{
		if (GameObject.Find(AudioManager.GetSoundGOName(hurtSounds[lastHurt])) != null)
		{
			return true;
		}

		return false;
	}
}

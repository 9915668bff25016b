using UnityEngine;

/// <summary>
/// Used to save the volume of an AudioClip.
/// </summary>
public class AudioScript : MonoBehaviour
{
	public float maxVolume;
	public float currentVolume;

	void Awake ()
	{
	    // The volume is captured once, when the component is added. It becomes the base that
	    // AngleCalculator scales from.
	    maxVolume = audio.volume;
	    currentVolume = audio.volume;
	}
}

using UnityEngine;

/// <summary>
/// A class that handles the playing of AudioClips. Makes use of the GameObject
/// being destroyed, and it's children, when the clip has been played to handle clips.
/// </summary>
public class AudioManager : MonoBehaviour
{	
	/// <summary>
	/// Play the specified AudioClip at the specified Transform.
	/// </summary>
	/// <param name="clip">The AudioClip which is to be played</param>
	/// <param name="emitter">A Transform to note where the AudioClip will be played</param>
	/// <param name="tag">The tag given to the sound's GameObject.</param>
    public static AudioSource Play (AudioClip clip, Transform emitter, bool calculateAngle)
	{
		// These overloads fill in defaults: volume 1, no loop, tag "Sound", length equal to the
		// clip length, and max -1 for the default range.
		return Play(clip, emitter, 1.0f, false, calculateAngle,"Sound", clip.length, -1);
	}
	
	/// <summary>
	/// max becomes the source's maxDistance.
	/// </summary>
	public static AudioSource Play (AudioClip clip, float max, Transform emitter, bool calculateAngle)
	{
		return Play(clip, emitter, 1.0f, false, calculateAngle,"Sound", clip.length, max);
	}
	
	public static AudioSource Play (AudioClip clip, Transform emitter, bool calculateAngle, float length)
	{
		return Play(clip, emitter, 1.0f, false, calculateAngle, "Sound", length, -1);
	}
		
	public static AudioSource Play (AudioClip clip, Transform emitter, bool calculateAngle, string tag)
	{
		return Play(clip, emitter, 1.0f, false, calculateAngle, tag, clip.length, -1);
	}	
	
	public static AudioSource Play (AudioClip clip, Transform emitter, bool calculateAngle, string tag, float length)
	{
		return Play(clip, emitter, 1.0f, false, calculateAngle, tag , length, -1);
	}	
	
	public static AudioSource Play (AudioClip clip, Transform emitter, bool loop, bool calculateAngle)
	{
		return Play(clip, emitter, 1.0f, loop, calculateAngle, "Sound", clip.length, -1);
	}	
	
	public static AudioSource Play (AudioClip clip, Transform emitter, bool loop, bool calculateAngle, float length)
	{
		return Play(clip, emitter, 1.0f, loop, calculateAngle, "Sound", length, -1);
	}
	
	public static AudioSource Play (AudioClip clip, Transform emitter, bool loop, bool calculateAngle, string tag)
	{
		return Play(clip, emitter, 1.0f, loop, calculateAngle, tag, clip.length, -1);		
	}	
	
	public static AudioSource Play (AudioClip clip, Transform emitter, bool loop, bool calculateAngle, string tag, float length)
	{
		return Play(clip, emitter, 1.0f, loop, calculateAngle, tag, length, -1);
	}
	

	
	/// <summary>
	/// Play the specified AudioClip at the specified Transform with the specified volume.
	/// </summary>
	/// <param name="clip">The AudioClip which is to be played</param>
	/// <param name="emitter">A Transform to note where the AudioClip will be played</param>
	/// <param name="tag">The tag given to the sound's GameObject.</param>
	/// <param name="volume">The volume of the AudioClip</param>
	public static AudioSource Play (AudioClip clip, Transform emitter, float volume, bool calculateAngle)
	{
		return Play(clip, emitter, volume, false, calculateAngle, "Sound", clip.length, -1);
	}
	
	public static AudioSource Play (AudioClip clip, Transform emitter, float volume, bool calculateAngle, float length)
	{
		return Play(clip, emitter, volume, false, calculateAngle, "Sound", length, -1);
	}
	
	public static AudioSource Play (AudioClip clip, Transform emitter, float volume, bool calculateAngle, string tag)
	{
		return Play(clip, emitter, volume, false, calculateAngle, tag, clip.length, -1);
	}
	
	public static AudioSource Play (AudioClip clip, Transform emitter, float volume, bool loop, bool calculateAngle, string tag)
	{
		return Play(clip, emitter, volume, loop, calculateAngle, tag, clip.length, -1);
	}
	
	public static AudioSource Play (AudioClip clip, Transform emitter, float volume, bool calculateAngle, string tag, float length)
	{
		return Play(clip, emitter, volume, false, calculateAngle, tag, length, -1);
	}


	
	/// <summary>
	/// Play the specified AudioClip at the specified Transform with the specified volume.
	/// </summary>
	/// <param name="clip">The AudioClip which is to be played</param>
	/// <param name="emitter">A Transform to note where the AudioClip will be played</param>
	/// <param name="volume">The volume of the AudioClip</param>
	/// <param name="loop">If the audio should loop or not</param>
	/// <param name="tag">The tag given to the sound's GameObject.</param>
        public static AudioSource Play (AudioClip clip, Transform emitter, float volume, bool loop, bool calculateAngle, string tag, float length, float max)
	{
		// The name matches GetSoundGOName, so AddLowPassFilter(clip, ...) can find this object
		// again.
		GameObject gameObject = new GameObject("Audio: " + clip.name);
		// Parenting to the emitter makes the sound follow it and be destroyed along with it.
		gameObject.transform.parent = emitter;
		gameObject.transform.position = emitter.position;
		AudioSource source = gameObject.AddComponent<AudioSource>();


		
		source.clip = clip;
		source.volume = volume;
		source.loop = loop;
		// The tag must exist in the project's tag list, or Unity raises an error.
		source.tag = tag;
		// Moving emitters get no Doppler pitch shift.
		source.dopplerLevel = 0;
		source.rolloffMode = AudioRolloffMode.Logarithmic;
		// Any max of -1 or below selects the default range of 125.
		if (max > -1){
		source.maxDistance = max;
		}else{
		source.maxDistance = 125;
		}
		source.Play();
		// Looping sounds are not destroyed here. They live until the caller destroys the object or
		// its emitter is destroyed. A non-looping sound's object is removed after length, which
		// may differ from the clip length.
		if (!loop)
			Destroy (gameObject, length);
		
		// AudioScript's Awake stores the volume set above, so it must be added after the volume is
		// assigned.
		gameObject.AddComponent<AudioScript>();
		if (calculateAngle){
		// RequireComponent makes Unity add the high- and low-pass filters along with this.
		gameObject.AddComponent<AngleCalculator>();
		}
		return source;
	} 
	
	/// <summary>
	/// Play the specified AudioClip at the specified position.
	/// </summary>
	/// <param name="clip">The AudioClip which is to be played</param>
	/// <param name="point">The position where the AudioClip is to be played</param>
	/// <param name="tag">The tag given to the sound's GameObject.</param>
    public static AudioSource Play (AudioClip clip, Vector3 point, bool calculateAngle)
	{
		return Play(clip, point, 1.0f, false, calculateAngle,"Sound", clip.length, -1);
	}
	
	public static AudioSource Play (AudioClip clip, float max, Vector3 point, bool calculateAngle)
	{
		return Play(clip, point, 1.0f, false, calculateAngle,"Sound", clip.length, max);
	}
	
	
	public static AudioSource Play (AudioClip clip, Vector3 point, bool calculateAngle, float length)
	{
		return Play(clip, point, 1.0f, false, calculateAngle, "Sound", length, -1);
	}	
	
	public static AudioSource Play (AudioClip clip, Vector3 point, bool calculateAngle, string tag)
	{
		return Play(clip, point, 1.0f, false, calculateAngle, tag, clip.length, -1);
	}		
	
	public static AudioSource Play (AudioClip clip, Vector3 point, bool calculateAngle, string tag, float length)
	{
		return Play(clip, point, 1.0f, false, calculateAngle, tag, length, -1);
	}	
	
	
	public static AudioSource Play (AudioClip clip, Vector3 point, bool loop, bool calculateAngle)
	{
		return Play(clip, point, 1.0f, loop, calculateAngle, "Sound", clip.length, -1);
	}	
	
	public static AudioSource Play (AudioClip clip, Vector3 point, bool loop, bool calculateAngle, float length)
	{
		return Play(clip, point, 1.0f, loop, calculateAngle, "Sound", length, -1);
	}	
	
	public static AudioSource Play (AudioClip clip, Vector3 point, bool loop, bool calculateAngle, string tag)
	{
		return Play(clip, point, 1.0f, loop, calculateAngle, tag, clip.length, -1);
	}	
	
	public static AudioSource Play (AudioClip clip, Vector3 point, bool loop, bool calculateAngle, string tag, float length)
	{
		return Play(clip, point, 1.0f, loop, calculateAngle, tag, length, -1);
	} 
	
	
	/// <summary>
	/// Play the specified AudioClip at the specified position with the specified volume.
	/// </summary>
	/// <param name="clip">The AudioClip which is to be played</param>
	/// <param name="point">The position where the AudioClip is to be played</param>
	/// <param name="tag">The tag given to the sound's GameObject.</param>
	/// <param name="volume">The volume of the AudioClip</param>
	public static AudioSource Play (AudioClip clip, Vector3 point, float volume, bool calculateAngle)
	{
		return Play(clip, point, volume, false, calculateAngle, "Sound", clip.length, -1);
	}
	
	public static AudioSource Play (AudioClip clip, Vector3 point, float volume, bool calculateAngle, float length)
	{
		return Play(clip, point, volume, false, calculateAngle, "Sound", length, -1);
	}
	
	public static AudioSource Play (AudioClip clip, Vector3 point, float volume, bool calculateAngle, string tag)
	{
		return Play(clip, point, volume, false, calculateAngle, tag, clip.length, -1);
	}
	
	public static AudioSource Play (AudioClip clip, Vector3 point, float volume, bool loop, bool calculateAngle, string tag)
	{
		return Play(clip, point, volume, loop, calculateAngle, tag, clip.length, -1);
	}
	
	public static AudioSource Play (AudioClip clip, Vector3 point, float volume, bool calculateAngle, string tag, float length)
	{
		return Play(clip, point, volume, false, calculateAngle, tag, length, -1);
	}	
	
	/// <summary>
	/// Play the specified AudioClip at the specified position with the specified volume.
	/// </summary>
	/// <param name="clip">The AudioClip which is to be played</param>
	/// <param name="point">The position where the AudioClip is to be played</param>
	/// <param name="tag">The tag given to the sound's GameObject</param>
	/// <param name="volume">The volume of the AudioClip</param>
	/// <param name="loop">If the audio shoud loop or not</param>
    public static AudioSource Play (AudioClip clip, Vector3 point, float volume, bool loop, bool calculateAngle, string tag, float length, float max)
	{
		GameObject gameObject = new GameObject("Audio: " + clip.name);
		// Point sounds need a "PlayingAudio" object in the scene to parent to. They stay at the
		// point and default to a range of 100.
		gameObject.transform.parent = GameObject.Find ("PlayingAudio").transform;
		gameObject.transform.position = point;
		AudioSource source = gameObject.AddComponent<AudioSource>();
		
		source.clip = clip;
		source.volume = volume;
		source.loop = loop;
		source.tag = tag;
		source.dopplerLevel = 0;
		if (max > -1){
		source.maxDistance = max;
		}else{
		source.maxDistance = 100;
		}
		source.Play();
		if (!loop)
			Destroy (gameObject, length);
		
		gameObject.AddComponent<AudioScript>();
		if (calculateAngle){
		gameObject.AddComponent<AngleCalculator>();
		}	
		return source;
	} 
	
	public static AudioSource Play (AudioClip clip, GameObject GO, bool calculateAngle, string tag)
	{
		// The clip plays on the given object, and that whole object is destroyed after the clip
		// length.
		AudioSource source = GO.AddComponent<AudioSource>();
		
		source.clip = clip;
		source.volume = 1.0f;
		source.loop = false;
		source.tag = tag;
		source.dopplerLevel = 0;
		source.rolloffMode = AudioRolloffMode.Logarithmic;
		source.Play();

			Destroy (GO, clip.length);
		
		GO.AddComponent<AudioScript>();
		
		if (calculateAngle)
		{
			GO.AddComponent<AngleCalculator>();
		}
		return source;
	} 
	
	public static void AddLowPassFilter (AudioClip clip, float amount)
	{
		// Precondition: a sound for this clip must be playing, because the object is looked up by
		// its generated name. With several copies, Find returns one of them.
		AddLowPassFilter(GameObject.Find(GetSoundGOName(clip)), amount);
	}
	
	public static void AddLowPassFilter (GameObject GO, float amount)
	{
		// An existing filter is reused, so repeated calls only change the cutoff.
		if (GO.GetComponent<AudioLowPassFilter>() == null)
		{
			GO.AddComponent<AudioLowPassFilter>();
		}
		GO.GetComponent<AudioLowPassFilter>().cutoffFrequency = amount;
	}
	
	public static void AddAngleCalculator (GameObject GO)
	{
		GO.AddComponent<AudioScript>();
		// GO needs an AudioSource, because both components read it.
		GO.AddComponent<AngleCalculator>();
	}
	
	/// <summary>
	/// Adds an AudioScript to the GameObject so that the volume can be set/get.
	/// </summary>
	/// <param name='emitter'>
	/// Emitter transform.
	/// </param>
	public static void AddAudioScript (GameObject GO)
	{
		// GO needs an AudioSource, because AudioScript reads its volume on Awake.
		GO.AddComponent<AudioScript>();
	}
	
	/// <summary>
	/// Generates the GameObject name of a generated sound.
	/// </summary>
	/// <returns>
	/// The name of the AudioClip in GameObject form.
	/// </returns>
	/// <param name='clip'>
	/// The AudioClip to fetch a name for in the scene.
	/// </param>
	public static string GetSoundGOName (AudioClip clip)
	{
		// This must stay in step with the names built in the Play methods.
		return "Audio: " + clip.name;
	}
}

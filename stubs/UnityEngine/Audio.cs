// A stand-in for Unity's engine: audio sources that print what they play instead of sounding.
using System.Globalization;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioClip : Object
	{
		public float length;

		public AudioClip (string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	// Plays in audio time, which runs on while the game time is scaled or stopped.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, minDistance = 1, maxDistance = 500, dopplerLevel = 1, panLevel = 1, spread;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		double startedAt = -1;
		bool paused;

		public bool isPlaying { get { return startedAt >= 0 && !paused && clip != null && (loop || Engine.audioTime < startedAt + clip.length - 1e-6); } }

		public void Play ()
		{
			startedAt = Engine.audioTime;
			paused = false;
			Transform parent = transform.parent;
			Engine.Print(string.Format(CultureInfo.InvariantCulture, "play {0} [{1}] vol {2:0.###} at {3}",
				clip == null ? "nothing" : clip.name, tag, volume, parent == null ? name : parent.name));
		}

		public void Pause () { paused = true; }
	}

	public class AudioLowPassFilter : Component
	{
		public float cutoffFrequency = 5000;
	}

	public class AudioHighPassFilter : Component
	{
		public float cutoffFrequency = 5000;
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}
}

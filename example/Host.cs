// The host's part of the example: the levels in build order, the prefabs, blank placeholder clips, and the typed commands.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Set by the first Start, so later calls register nothing and only start the named level.
	/// </summary>
	static bool registered;

	/// <summary>
	/// Registers every level builder and prefab factory with Engine under its name, then hands the
	/// chosen level to Engine.Start; "Intro", "Game" and "Test" all build the island and differ
	/// only in the name passed in.
	/// </summary>
	public static void Start (string level)
	{
		if (!registered)
		{
			registered = true;
			Engine.AddLevel("Menu", Levels.Menu);
			Engine.AddLevel("Intro", () => Levels.Island("Intro"));
			Engine.AddLevel("Game", () => Levels.Island("Game"));
			Engine.AddLevel("Test", () => Levels.Island("Test"));
			Engine.AddPrefab("Velicoraptor", Levels.Velicoraptor);
			Engine.AddPrefab("Birds", Levels.Birds);
		}
		Engine.Start(level);
	}

	// Adds a behaviour whose empty public clips get blank placeholders: 2 seconds, named after the field.
	public static T Add<T> (GameObject go) where T : MonoBehaviour
	{
		T behaviour = go.AddComponent<T>();
		// Walks each public instance field of T; an AudioClip field such as shotSound left null
		// gets a 2-second clip named "shotSound".
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (field.FieldType == typeof(AudioClip) && field.GetValue(behaviour) == null)
				field.SetValue(behaviour, new AudioClip(field.Name, 2));
			// Read for every field, but used only when the field's type is AudioClip[]; for other
			// types the as-cast just yields null.
			AudioClip[] clips = field.GetValue(behaviour) as AudioClip[];
			// A null or empty array becomes 12 placeholders named after the field, e.g. steps_0 to
			// steps_11; an array that already holds clips is kept.
			if (field.FieldType == typeof(AudioClip[]) && (clips == null || clips.Length == 0))
			{
				clips = new AudioClip[12];
				for (int i = 0; i < clips.Length; i++)
					clips[i] = new AudioClip(field.Name + "_" + i, 2);
				field.SetValue(behaviour, clips);
			}
		}
		return behaviour;
	}

	// One typed command, run in game time: 50 frames to each second.
	public static void Run (string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float seconds = 0, x = 0, y = 0;
		// True when there are at least two words and the last one parses as an invariant-culture
		// float: "wait 1.5" gives 1.5 seconds, while "1,5" does not parse.
		bool timed = words.Length > 1 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
		// Everything after the command word with inner spaces kept, so "show Main Camera" looks up
		// "Main Camera".
		string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
		if (words.Length == 0)
			return;
		else if (words[0] == "wait" && timed && words.Length == 2)
			Frames(seconds);
		else if (words[0] == "hold" && timed && words.Length > 2)
		{
			// Drops the trailing time and splits on '+': "hold left shift+w 0.5" holds "left
			// shift" and "w" for 25 frames, then releases both.
			string[] keys = rest.Substring(0, rest.LastIndexOf(' ')).Split('+');
			foreach (string key in keys)
				Input.Hold(key);
			Frames(seconds);
			foreach (string key in keys)
				Input.Release(key);
		}
		else if (words[0] == "press" && words.Length > 1)
		{
			Input.Press(rest);
			Frames(0.02f);
		}
		else if (words[0] == "mouse" && timed && words.Length == 4 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
		{
			// The axes keep these values for the whole time and return to 0 afterwards, so turning
			// stops when the command ends.
			Input.SetAxis("Mouse X", x);
			Input.SetAxis("Mouse Y", y);
			Frames(seconds);
			Input.SetAxis("Mouse X", 0);
			Input.SetAxis("Mouse Y", 0);
		}
		else if (words[0] == "listen" && words.Length == 1)
			Listen();
		else if (words[0] == "show" && words.Length > 1)
		{
			GameObject go = GameObject.Find(rest);
			Engine.Print(go == null ? "no " + rest : string.Format("{0} at {1} angles {2}", rest, go.transform.position, go.transform.rotation.eulerAngles));
		}
		else
			Engine.Print("can't read: " + line);
	}

	static void Frames (float seconds)
	{
		// Rounds seconds × 50 to a frame count: 1 second gives 50 frames, zero or a negative time
		// gives none, and the loop ends early once Engine.quit is set.
		for (int i = (int)Math.Round(seconds * 50); i > 0 && !Engine.quit; i--)
			Engine.Frame();
	}

	static void Listen ()
	{
		// Distances are measured from the object named "Main Camera"; without one, that part of
		// each line is left off.
		GameObject camera = GameObject.Find("Main Camera");
		foreach (Component c in Engine.Components())
		{
			AudioSource source = c as AudioSource;
			if (source == null || !source.isPlaying)
				continue;
			AudioLowPassFilter lowPass = source.GetComponent<AudioLowPassFilter>();
			Engine.Print(string.Format(CultureInfo.InvariantCulture, "hear {0} [{1}] vol {2:0.###} pitch {3:0.##}{4}{5}",
				source.clip.name, source.tag, source.volume, source.pitch,
				lowPass == null ? "" : string.Format(CultureInfo.InvariantCulture, " lowpass {0:0}", lowPass.cutoffFrequency),
				camera == null ? "" : string.Format(CultureInfo.InvariantCulture, " at {0:0.#} m", Vector3.Distance(camera.transform.position, source.transform.position))));
		}
		Engine.Print(string.Format(CultureInfo.InvariantCulture, "listener volume {0:0.##}", AudioListener.volume));
	}
}

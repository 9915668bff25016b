// Plays typed commands through the example's own levels and returns what the game printed.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share the game's static state and the console, which is why the assembly attribute runs
/// them one at a time.
/// </summary>
public static class Play
{
	// One frame of the mouse turns the player a quarter or a half round.
	public const string TurnEast = "mouse 6 0 0.02", TurnWest = "mouse -6 0 0.02", TurnSouth = "mouse 12 0 0.02";

	static StringWriter log;
	static int read;

	// A fresh start, as a new run of the example has: the scripts' static fields back to their defaults.
	// What the game prints from then on is kept, and each call returns what came since the last.
	public static string Run (string level, params string[] commands)
	{
		foreach (Type type in typeof(Menu).Assembly.GetTypes())
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly && !type.Name.Contains("<"))
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		// Everything printed goes to a new log, and read counts how much of it has been returned.
		Console.SetOut(log = new StringWriter());
		read = 0;
		Host.Start(level);
		return More(commands);
	}

	public static string More (params string[] commands)
	{
		// Once the game has quit, the remaining commands are skipped.
		foreach (string command in commands)
			if (!Engine.quit)
				Host.Run(command);
		string text = log.ToString().Substring(read);
		read += text.Length;
		return Checked(text);
	}

	static string Checked (string text)
	{
		// Any exception the game printed fails the test.
		Assert.DoesNotContain("Exception in", text);
		return text;
	}

	// The text after the first place where what appears, to check what came next.
	public static string After (string text, string what)
	{
		int i = text.IndexOf(what);
		Assert.True(i >= 0, "never printed: " + what);
		return text.Substring(i + what.Length);
	}

	// The volume of the last "hear" line for that clip.
	public static float Volume (string text, string clip)
	{
		// The " [" after the name keeps a clip from matching a longer name that starts with it.
		int i = text.LastIndexOf("hear " + clip + " [");
		Assert.True(i >= 0, "never heard: " + clip);
		string vol = text.Substring(text.IndexOf(" vol ", i) + 5);
		// Invariant culture, so the '.' parses in any locale.
		return float.Parse(vol.Substring(0, vol.IndexOf(' ')), System.Globalization.CultureInfo.InvariantCulture);
	}

	public static Vector3 Position (string name) { return GameObject.Find(name).transform.position; }
}

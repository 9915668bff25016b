// The host's part of the example: the levels and prefabs, built in code instead of Unity's scene files.
using UnityEngine;

public static class Levels
{
	// The main menu: the menu itself, the camera whose OscReceiver knows this machine's address, and the parent of sounds played at a point.
	public static void Menu ()
	{
		new GameObject("PlayingAudio");
		Host.Add<OscReceiver>(new GameObject("Main Camera"));
		Host.Add<Menu>(new GameObject("Menu"));
	}

	public static void Island (string level)
	{
	}
}

// A stand-in for Unity's engine: keyboard and mouse, held, released and pressed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { S, W, DownArrow, UpArrow, Return, LeftShift, Escape, F1 }

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), pressed = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// Unknown key names read false here; Unity throws for them.
		/// </summary>
		public static bool GetKey (string name) { return held.Contains(name); }
		public static bool GetKey (KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown (string name) { return down.Contains(name); }
		public static bool GetKeyDown (KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetMouseButtonDown (int button) { return GetKeyDown("mouse " + button); }

		/// <summary>
		/// Unset axes read 0 here; Unity throws for axes not set up.
		/// </summary>
		public static float GetAxis (string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }

		public static void Hold (string name)
		{
			if (held.Add(name))
				down.Add(name);
		}

		public static void Release (string name) { held.Remove(name); }

		// Down for one frame.
		public static void Press (string name)
		{
			Hold(name);
			pressed.Add(name);
		}

		public static void SetAxis (string name, float value) { axes[name] = value; }

		internal static void EndFrame ()
		{
			down.Clear();
			held.ExceptWith(pressed);
			pressed.Clear();
		}

		internal static void Reset ()
		{
			held.Clear();
			down.Clear();
			pressed.Clear();
			axes.Clear();
		}

		static string Name (KeyCode key)
		{
			switch (key)
			{
			case KeyCode.DownArrow: return "down";
			case KeyCode.UpArrow: return "up";
			case KeyCode.LeftShift: return "left shift";
			default: return key.ToString().ToLowerInvariant();
			}
		}
	}
}

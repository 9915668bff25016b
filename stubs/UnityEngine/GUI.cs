// A stand-in for Unity's engine: the screen and the immediate-mode GUI, with no picture; the menus are driven by the keyboard.
namespace UnityEngine
{
	public enum EventType { Layout, Repaint }

	public class Event
	{
		public static Event current = new Event();
		public EventType type;
	}

	public static class Screen
	{
		public static bool lockCursor;
		public static int width = 1024, height = 768;
	}

	public static class GUI
	{
		public static void SetNextControlName (string name) { }
		public static void FocusControl (string name) { }
	}

	public static class GUILayout
	{
		public static void BeginArea (Rect screenRect) { }
		public static void EndArea () { }
		public static bool Button (string text) { return false; }
	}
}

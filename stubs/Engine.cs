// Stand-in for the Unity engine (not the engine): input, time, screen, level loading and the log,
// with only the members that the scripts in src/ call, and the few with which the example plays
// the engine (what the player holds, the clock, the level asked for).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> held = new HashSet<string>();
		static HashSet<string> pressed = new HashSet<string>();

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetButton(string buttonName) => held.Contains(buttonName);

		public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

		/// <summary>Host side: what the player holds from now on; the buttons count as pressed down until EndFrame.</summary>
		public static void Hold(Dictionary<string, float> heldAxes, IEnumerable<string> heldButtons)
		{
			axes = heldAxes;
			held = new HashSet<string>(heldButtons);
			pressed = new HashSet<string>(held);
		}

		/// <summary>Host side: a frame has passed, so nothing is pressed down any more.</summary>
		public static void EndFrame() => pressed.Clear();
	}

	/// <summary>Host side: the example sets the clock.</summary>
	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width => 1024;
		public static int height => 768;
	}

	public static class Application
	{
		/// <summary>Host side: the level asked for last, or null.</summary>
		public static string loadedLevelName;

		public static void LoadLevel(string name) => loadedLevelName = name;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);

		public static void LogWarning(object message) => Console.Error.WriteLine("warning: " + message);
	}
}

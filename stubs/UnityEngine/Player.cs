// Stand-in for the Unity engine (it does not run here): time, input, screen, application,
// PlayerPrefs and the log. The host (Host.cs) sets the input and screen each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { C, I, Q, R }

	public static class Input
	{
		public static Touch[] touches { get { return Host.touches.ToArray (); } }
		public static int touchCount { get { return Host.touches.Length; } }
		public static Vector3 acceleration { get { return Host.acceleration; } }

		public static Touch GetTouch (int index) { return Host.touches [index]; }
		public static bool GetKeyUp (string name) { return Host.keysUp.Contains (name); }
		public static bool GetKeyUp (KeyCode key) { return GetKeyUp (key.ToString ().ToLowerInvariant ()); }
		/// <summary>
		/// An axis never set gives 0 here, whereas Unity throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis (string axisName) { return Host.axes.GetValueOrDefault (axisName); }
	}

	public static class Screen
	{
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>
		/// Always Android here, whereas Unity reports the platform the game runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static string persistentDataPath { get { return Host.persistentDataPath; } }

		// The level loads at the end of the frame.
		public static void LoadLevel (int index)
		{
			if (index < 0 || index >= Host.scenes.Count)
				Debug.LogError ("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
			else
				Host.pendingLevel = index;
		}

		public static void LoadLevel (string name)
		{
			int index = Host.scenes.FindIndex (s => s.Key == name);
			if (index < 0)
				Debug.LogError ("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				LoadLevel (index);
		}

		/// <summary>
		/// Only logs the address here; Unity opens it.
		/// </summary>
		public static void OpenURL (string url) { Host.Print ("OpenURL " + url); }

		public static void Quit ()
		{
			Host.quit = true;
			Host.Print ("Application.Quit");
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) ? (int)v : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0) { return values.TryGetValue (key, out object v) ? (float)v : defaultValue; }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static void SetFloat (string key, float value) { values [key] = value; }
		public static void Save () { }
	}

	public static class Debug
	{
		public static void Log (object message) { Host.Print (Convert.ToString (message)); }
		public static void LogError (object message) { Host.Print ("Error: " + message); }
	}
}

// Stand-in for the Unity player (it does not run here): the host part, with no Unity counterpart.
// It registers scenes in build order, loads them, runs frames (Start, Update, coroutines,
// LateUpdate), holds the input and screen that the host sets, and resets everything.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static bool loading;
		internal static int? pendingLevel;

		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<string> keysUp = new HashSet<string> ();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static Vector3 acceleration;
		public static int screenWidth = 1280, screenHeight = 720;
		public static string persistentDataPath = Path.Combine (Path.GetTempPath (), "CarParking");
		public static readonly List<string> log = new List<string> ();
		public static bool quit;

		// Build order is the order of registration; the builder creates the scene's objects.
		public static void AddScene (string name, Action build)
		{
			scenes.Add (new KeyValuePair<string, Action> (name, build));
		}

		public static void LoadFirstScene ()
		{
			Load (0);
		}

		public static void Frame (float seconds = 0.02f)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours ())
				if (!b.started && Live (b)) {
					b.started = true;
					Call (b, "Start");
				}
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started && Live (b))
					Call (b, "Update");
			// A coroutine resumes once its wait, counted in scaled time, is over.
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (!Live (c.owner))
					coroutines.Remove (c);
				else if ((c.wait -= Time.deltaTime) <= 0 && !c.Next ())
					coroutines.Remove (c);
			}
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started && Live (b))
					Call (b, "LateUpdate");
			keysUp.Clear ();
			if (pendingLevel.HasValue)
				Load (pendingLevel.Value);
		}

		public static void Run (float seconds, float frame = 0.02f)
		{
			for (float t = 0; t < seconds; t += frame)
				Frame (frame);
		}

		// The centre of a GUITexture's pixel rectangle, where a finger would touch it.
		public static Vector2 PointOn (GUITexture t)
		{
			return new Vector2 (t.transform.position.x * Screen.width + t.pixelInset.x + t.pixelInset.width / 2,
			                    t.transform.position.y * Screen.height + t.pixelInset.y + t.pixelInset.height / 2);
		}

		// One finger down on the texture for a frame, lifted the next.
		public static void Tap (GUITexture t)
		{
			touches = new[] { new Touch { position = PointOn (t), phase = TouchPhase.Began } };
			Frame ();
			touches = new[] { new Touch { position = PointOn (t), phase = TouchPhase.Ended } };
			Frame ();
			touches = new Touch[0];
		}

		public static void Reset ()
		{
			foreach (GameObject o in objects.ToArray ())
				Object.Destroy (o);
			scenes.Clear ();
			coroutines.Clear ();
			pendingLevel = null;
			touches = new Touch[0];
			keysUp.Clear ();
			axes.Clear ();
			acceleration = new Vector3 ();
			PlayerPrefs.values.Clear ();
			log.Clear ();
			quit = false;
			Time.timeScale = 1;
		}

		internal static void Print (string line)
		{
			log.Add (line);
			Console.WriteLine (line);
		}

		// Every object but those kept by DontDestroyOnLoad goes; the new scene's objects are all
		// built before any Awake runs.
		static void Load (int index)
		{
			pendingLevel = null;
			foreach (GameObject o in objects.ToArray ())
				if (o && o.transform.parent == null && !o.kept)
					Object.Destroy (o);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes [index].Key;
			Time.timeSinceLevelLoad = 0;
			int first = objects.Count;
			loading = true;
			scenes [index].Value ();
			loading = false;
			foreach (GameObject o in objects.Skip (first).ToArray ())
				if (o.activeInHierarchy)
					Awaken (o, false);
		}

		internal static void Awaken (GameObject o, bool children)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToArray ()) {
				if (!b.awakened) {
					b.awakened = true;
					Call (b, "Awake");
				}
				if (b.enabled)
					Call (b, "OnEnable");
			}
			if (children)
				foreach (Transform child in o.transform.children.ToArray ())
					if (child.gameObject.activeSelf)
						Awaken (child.gameObject, true);
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (b => b.awakened).ToArray ();
		}

		static bool Live (MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();

		static void Call (MonoBehaviour b, string name)
		{
			if (!messages.TryGetValue ((b.GetType (), name), out MethodInfo m)) {
				for (Type t = b.GetType (); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages [(b.GetType (), name)] = m;
			}
			if (m != null)
				Invoke (b, m, null);
		}

		internal static void Invoke (MonoBehaviour b, MethodInfo m, object[] args)
		{
			try {
				m.Invoke (b, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}
}

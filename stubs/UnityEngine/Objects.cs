// Stand-in for the Unity engine (it does not run here): objects, components, behaviours and
// coroutines, with the members that the game's scripts use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object compares equal to null and converts to false, as in Unity.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return (!a && !b) || ((bool)a && ReferenceEquals (a, b)); }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Destruction takes effect at once here: the object reads as null and leaves the component
		/// or object lists in the same call, whereas Unity delays Destroy until the end of the
		/// current frame.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (o is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
				return;
			}
			GameObject go = (GameObject)o;
			foreach (Transform child in go.transform.children.ToArray ())
				Destroy (child.gameObject);
			go.transform.parent = null;
			go.destroyed = true;
			foreach (Component c2 in go.components)
				c2.destroyed = true;
			Host.objects.Remove (go);
		}

		public static void DontDestroyOnLoad (Object o)
		{
			GameObject go = o is Component c ? c.gameObject : (GameObject)o;
			go.kept = true;
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Host.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, kept;
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			Host.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }
		public GUIText guiText { get { return GetComponent<GUIText> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			if (value && !Host.loading && activeInHierarchy)
				Host.Awaken (this, true);
		}

		// Outside a scene load Awake runs at once on an active object; during one, after the build.
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			if (!Host.loading && component is MonoBehaviour && activeInHierarchy)
				Host.Awaken (this, false);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		// Calls the named method on every behaviour of this object; logs an error when none has it.
		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ()) {
				MethodInfo m = b.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (x => x.Name == methodName && x.GetParameters ().Length <= 1);
				if (m == null)
					continue;
				received = true;
				Host.Invoke (b, m, m.GetParameters ().Length == 1 ? new[] { value } : null);
			}
			if (!received)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// The name is matched whole, so a name containing '/' is not read as a hierarchy path, as
		/// Unity's GameObject.Find would read it.
		/// </summary>
		public static GameObject Find (string name)
		{
			return Host.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		/// <summary>
		/// A tag no object carries gives an empty array here whether or not it is defined, unlike
		/// Unity, which throws for a tag missing from the project's tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Host.objects.Where (o => o.activeInHierarchy && o.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }
		public GUIText guiText { get { return GetComponent<GUIText> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so changing it calls no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awakened, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (c.Next ())
				Host.coroutines.Add (c);
			return c;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wait;

		// Runs to the next yield; false once the routine has ended.
		internal bool Next ()
		{
			if (!routine.MoveNext ())
				return false;
			wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
			return true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Changing the parent keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void Rotate (float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler (new Vector3 (x, y, z));
		}
	}
}

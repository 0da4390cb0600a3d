// Stand-in for the Unity engine (it does not run here): the built-in components the game's
// scripts use. Nothing is rendered, played or simulated; each holds the values it is given.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture { }

	public class AudioClip { }

	// The pixel rectangle is the transform's viewport position in pixels plus pixelInset.
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;

		public bool HitTest (Vector3 screenPosition)
		{
			float left = transform.position.x * Screen.width + pixelInset.x;
			float bottom = transform.position.y * Screen.height + pixelInset.y;
			return screenPosition.x >= left && screenPosition.x <= left + pixelInset.width
				&& screenPosition.y >= bottom && screenPosition.y <= bottom + pixelInset.height;
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public enum LightType { Spot, Directional, Point }
	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1, range = 10, shadowStrength = 1;
		public LightShadows shadows;
	}

	public class Material
	{
		public Color color = Color.white;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();

		public void SetTexture (string name, Texture texture) { textures [name] = texture; }
		public Texture GetTexture (string name) { return textures.GetValueOrDefault (name); }
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material () };
		public Material material { get { return materials [0]; } set { materials [0] = value; } }
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public float drag;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component { }

	// rpm is set by the host: no wheel turns here.
	public class WheelCollider : Collider
	{
		public float rpm, motorTorque, brakeTorque, steerAngle;
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag ("MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static float haloStrength;
	}
}

// Stand-in for the Unity engine (it does not run here): vectors, rotations, rectangles, colours
// and the math helpers that the game's scripts use.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			                       a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			                       a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			                       a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Cross (u, v) * 2;
			return v + t * q.w + Cross (u, t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Quaternion Inverse (Quaternion q)
		{
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler (Vector3 e)
		{
			return Axis (0, 1, 0, e.y) * Axis (1, 0, 0, e.x) * Axis (0, 0, 1, e.z);
		}

		static Quaternion Axis (float ax, float ay, float az, float degrees)
		{
			double h = degrees * Math.PI / 360;
			float s = (float)Math.Sin (h);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (h));
		}

		public Vector3 eulerAngles {
			get {
				float m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), m12 = 2 * (y * z - w * x);
				double ex = Math.Asin (Math.Clamp (-m12, -1, 1));
				double ey = Math.Atan2 (m02, m22), ez = Math.Atan2 (m10, m11);
				if (Math.Abs (m12) > 0.9999f) {
					ey = Math.Atan2 (-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		static float Degrees (double radians)
		{
			// Angles are rounded to four decimals here and -0 becomes 0; Unity returns them
			// unrounded.
			float d = (float)Math.Round (radians * 180 / Math.PI, 4) % 360;
			return d < 0 ? d + 360 : d + 0f;
		}

		public static Quaternion LookRotation (Vector3 forward)
		{
			float m = forward.magnitude;
			if (m == 0)
				return identity;
			return Euler (new Vector3 ((float)(-Math.Asin (forward.y / m) * 180 / Math.PI), (float)(Math.Atan2 (forward.x, forward.z) * 180 / Math.PI), 0));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp (t, 0, 1);
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) {
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			double wa = 1 - t, wb = t;
			if (dot < 0.9995) {
				double angle = Math.Acos (dot), s = Math.Sin (angle);
				wa = Math.Sin ((1 - t) * angle) / s;
				wb = Math.Sin (t * angle) / s;
			}
			Quaternion q = new Quaternion ((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
			float n = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color green { get { return new Color (0, 1, 0); } }
		public static Color red { get { return new Color (1, 0, 0); } }

		/// <summary>
		/// Here any index other than 0 to 2 reads or writes alpha, where Unity throws for indexes
		/// outside 0 to 3.
		/// </summary>
		public float this [int index] {
			get { return index == 0 ? r : index == 1 ? g : index == 2 ? b : a; }
			set {
				if (index == 0) r = value;
				else if (index == 1) g = value;
				else if (index == 2) b = value;
				else a = value;
			}
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp (t, 0, 1); }
		public static float LerpAngle (float a, float b, float t) { return a + DeltaAngle (a, b) * Clamp (t, 0, 1); }
		/// <summary>
		/// At a difference of exactly -180 this stub gives -180, where Unity gives 180.
		/// </summary>
		public static float DeltaAngle (float current, float target)
		{
			float d = (target - current) % 360;
			return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
		}
		public static float Clamp (float value, float min, float max) { return Math.Min (Math.Max (value, min), max); }
		public static int Max (int a, int b) { return Math.Max (a, b); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
		public static int CeilToInt (float f) { return (int)Math.Ceiling (f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) { return random.Next (min, max); }
		/// <summary>
		/// The value ranges from 0 up to but not including 1 here, while Unity's value can also be
		/// 1.
		/// </summary>
		public static float value { get { return (float)random.NextDouble (); } }
	}
}

//Substitut de Unity 4 (UnityEngine): vectors, quaternions, Mathf, Random, Color, LayerMask i Space
using System;

namespace UnityEngine {

	public struct Vector2 {

		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float sqrMagnitude {
			get { return x * x + y * y + z * z; }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator - (Vector3 a) {
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		//Angle en graus entre dos vectors
		public static float Angle (Vector3 from, Vector3 to) {
			float lengths = MathF.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if (lengths < 1e-15f) return 0f;
			float dot = from.x * to.x + from.y * to.y + from.z * to.z;
			return MathF.Acos(Mathf.Clamp(dot / lengths, -1f, 1f)) * Quaternion.Rad2Deg;
		}
	}

	//L'aritmetica la fa System.Numerics; Euler en l'ordre de Unity: Z, despres X, despres Y
	public struct Quaternion {

		internal const float Rad2Deg = 180f / MathF.PI;

		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		System.Numerics.Quaternion numerics {
			get { return new System.Numerics.Quaternion(x, y, z, w); }
		}

		static Quaternion From (System.Numerics.Quaternion q) {
			return new Quaternion(q.X, q.Y, q.Z, q.W);
		}

		public static Quaternion Euler (float x, float y, float z) {
			return From(System.Numerics.Quaternion.CreateFromYawPitchRoll(y / Rad2Deg, x / Rad2Deg, z / Rad2Deg));
		}

		//Angles entre 0 i 360
		public Vector3 eulerAngles {
			get {
				float ex = MathF.Asin(Mathf.Clamp(2f * (w * x - y * z), -1f, 1f));
				float ey = MathF.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
				float ez = MathF.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees (float radians) {
			float degrees = radians * Rad2Deg % 360f;
			return degrees < 0f ? degrees + 360f : degrees;
		}

		//Sense inclinacio; un vector zero dona la identitat
		public static Quaternion LookRotation (Vector3 forward) {
			if (forward.sqrMagnitude == 0f) return identity;
			float horizontal = MathF.Sqrt(forward.x * forward.x + forward.z * forward.z);
			return Euler(-MathF.Atan2(forward.y, horizontal) * Rad2Deg, MathF.Atan2(forward.x, forward.z) * Rad2Deg, 0f);
		}

		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta) {
			float angle = Angle(from, to);
			if (angle == 0f) return to;
			return From(System.Numerics.Quaternion.Slerp(from.numerics, to.numerics, Math.Min(1f, maxDegreesDelta / angle)));
		}

		public static float Angle (Quaternion a, Quaternion b) {
			float dot = Math.Min(Math.Abs(System.Numerics.Quaternion.Dot(a.numerics, b.numerics)), 1f);
			return dot > 0.999999f ? 0f : MathF.Acos(dot) * 2f * Rad2Deg;
		}

		public static Quaternion Inverse (Quaternion rotation) {
			return From(System.Numerics.Quaternion.Inverse(rotation.numerics));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return From(a.numerics * b.numerics);
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point) {
			System.Numerics.Vector3 v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation.numerics);
			return new Vector3(v.X, v.Y, v.Z);
		}
	}

	public static class Mathf {

		public static float Sin (float f) {
			return MathF.Sin(f);
		}

		public static float Abs (float f) {
			return Math.Abs(f);
		}

		public static float Clamp (float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp(t, 0f, 1f);
		}

		//Pel cami mes curt al voltant dels 360 graus
		public static float LerpAngle (float a, float b, float t) {
			float delta = ((b - a) % 360f + 360f) % 360f;
			if (delta > 180f) delta -= 360f;
			return a + delta * Clamp(t, 0f, 1f);
		}
	}

	public static class Random {

		static System.Random generator = new System.Random();

		public static void InitState (int seed) {
			generator = new System.Random(seed);
		}

		//Max exclos
		public static int Range (int min, int max) {
			return generator.Next(min, max);
		}
	}

	public struct Color {

		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
	}

	public struct LayerMask {

		public int value;

		public static implicit operator LayerMask (int value) {
			return new LayerMask { value = value };
		}

		public static implicit operator int (LayerMask mask) {
			return mask.value;
		}
	}

	public enum Space {
		World,
		Self
	}
}

// Stand-in for the Unity engine (not Unity's code): vectors, rotations, rectangles and random numbers.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static bool operator == (Vector2 a, Vector2 b) { return (Vector3)a == (Vector3)b; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public override bool Equals (object other) { return other is Vector2 v && this == v; }
		public override int GetHashCode () { return HashCode.Combine (x, y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		// Equal when closer than 1e-5, as in Unity.
		public static bool operator == (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
		}

		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode () { return HashCode.Combine (x, y, z); }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float length = (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
			return length <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / length);
		}
	}

	/// <summary>
	/// Kept as Euler angles, each in 0..360, which is all that the game reads back.
	/// </summary>
	public struct Quaternion {
		private Vector3 euler;

		public Vector3 eulerAngles {
			get { return euler; }
		}

		public static Quaternion identity {
			get { return new Quaternion (); }
		}

		/// <summary>
		/// Unity turns the angles into a real rotation, whose eulerAngles can come back as a
		/// different but equal triple, such as (80, 180, 180) for x = 100; here the wrapped angles
		/// come back as given.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { euler = new Vector3 (Wrap (x), Wrap (y), Wrap (z)) };
		}

		public static Quaternion Euler (Vector3 euler) {
			return Euler (euler.x, euler.y, euler.z);
		}

		static float Wrap (float angle) {
			angle %= 360f;
			return angle < 0f ? angle + 360f : angle;
		}
	}

	// Only what the game's screenshot passes; no renderer reads it.
	public struct Rect {
		public Rect (float x, float y, float width, float height) {
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static void InitState (int seed) {
			random = new System.Random (seed);
		}

		// Both ends can come out.
		public static float Range (float min, float max) {
			return min + (max - min) * (random.Next (0x1000001) / (float)0x1000000);
		}

		// The top is left out.
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}
}

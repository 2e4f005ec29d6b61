// Stand-in for the Unity engine: vectors, turns about z, colours, Mathf and Random.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 Lerp (Vector2 a, Vector2 b, float t) {
			return new Vector2 (Mathf.Lerp (a.x, b.x, t), Mathf.Lerp (a.y, b.y, t));
		}

		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3 (0, 1, 0);

		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
	}

	/// <summary>A turn about z, the only turn the scripts make.</summary>
	public struct Quaternion {
		internal readonly float angle;

		internal Quaternion (float angle) {
			this.angle = angle;
		}

		/// <summary>
		/// Euler keeps only z and drops x and y, unlike Unity, which turns about all three axes.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) => new Quaternion (z);

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			double r = q.angle * Math.PI / 180;
			// Cos and sin are rounded to six places, which Unity does not do, so a turn of 180
			// degrees gives exactly -1 and 0.
			float cos = (float)Math.Round (Math.Cos (r), 6), sin = (float)Math.Round (Math.Sin (r), 6);
			return new Vector3 (v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color (1, 1, 1);

		public static Color Lerp (Color a, Color b, float t) {
			return new Color (Mathf.Lerp (a.r, b.r, t), Mathf.Lerp (a.g, b.g, t), Mathf.Lerp (a.b, b.b, t), Mathf.Lerp (a.a, b.a, t));
		}
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static void InitState (int seed) {
			random = new System.Random (seed);
		}

		/// <summary>From min to max, max left out.</summary>
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}
}

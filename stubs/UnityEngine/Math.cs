// Stand-in for the Unity engine (UnityEngine), which can't run here: its math, time, input and log,
// with only the members the game's scripts call.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up {
			get { return new Vector3(0, 1, 0); }
		}

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}

		public float magnitude {
			get { return MathF.Sqrt(Dot(this, this)); }
		}

		public Vector3 normalized {
			get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; }
		}

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 offset = target - current;
			return offset.magnitude <= maxDistanceDelta ? target : current + offset.normalized * maxDistanceDelta;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public static Quaternion identity {
			get { return new Quaternion { w = 1 }; }
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float distance) {
			return origin + direction * distance;
		}
	}

	public struct Plane {
		Vector3 normal;
		float distance;

		public Plane(Vector3 inNormal, Vector3 inPoint) {
			normal = inNormal.normalized;
			distance = -Vector3.Dot(normal, inPoint);
		}

		// False where the ray runs parallel to the plane or points away from it.
		public bool Raycast(Ray ray, out float enter) {
			float along = Vector3.Dot(ray.direction, normal);
			enter = 0;
			if (MathF.Abs(along) < 1e-6f) {
				return false;
			}
			enter = -(Vector3.Dot(ray.origin, normal) + distance) / along;
			return enter > 0;
		}
	}

	public static class Mathf {
		public static float Pow(float f, float p) {
			return MathF.Pow(f, p);
		}

		public static float Min(float a, float b) {
			return MathF.Min(a, b);
		}
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();

		// The max is left out.
		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}

		/// <summary>
		/// Never returns max in this stub, as NextDouble stays below 1; Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}

		public static Vector3 onUnitSphere {
			get {
				float z = Range(-1f, 1f);
				float angle = Range(0f, 2 * MathF.PI);
				float r = MathF.Sqrt(1 - z * z);
				return new Vector3(r * MathF.Cos(angle), r * MathF.Sin(angle), z);
			}
		}
	}

	public static class Time {
		/// <summary>
		/// A plain field that the frame loop sets in this stub; in Unity deltaTime is a read-only
		/// property.
		/// </summary>
		public static float deltaTime;
	}

	public static class Input {
		// Moved by the example or a test, in screen pixels.
		public static Vector3 mousePosition;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			// Writes to standard output behind a "Warning: " prefix, which the goat test reads;
			// Unity writes to its own log instead.
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}
}

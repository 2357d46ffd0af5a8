// Stand-in for the Unity 4 engine: its value types and maths.
namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator *(Vector3 v, float f) {
			return new Vector3(v.x * f, v.y * f, v.z * f);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	/// <summary>
	/// Unity's Color also has r, g and b; this stub keeps only alpha.
	/// </summary>
	public struct Color {
		public float a;
	}

	public static class Mathf {
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Abs(float f) { return f < 0f ? -f : f; }

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Max(0f, Min(1f, t));
		}
	}
}

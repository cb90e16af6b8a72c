// Stand-in for the Unity engine: vectors, rotations, colours, rectangles and random numbers.
namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static Vector3 operator /(Vector3 a, float f) { return a * (1 / f); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Unity's order: z first, then x, then y
		public static Quaternion EulerRotation(float x, float y, float z) {
			return new Quaternion(0, Mathf.Sin(y / 2), 0, Mathf.Cos(y / 2)) * new Quaternion(Mathf.Sin(x / 2), 0, 0, Mathf.Cos(x / 2)) * new Quaternion(0, 0, Mathf.Sin(z / 2), Mathf.Cos(z / 2));
		}
		public static Quaternion Euler(Vector3 e) { return EulerRotation(e.x * Mathf.PI / 180, e.y * Mathf.PI / 180, e.z * Mathf.PI / 180); }

		public Vector3 eulerAngles {
			get {
				float d = 180 / Mathf.PI;
				return new Vector3(Deg(d * (float)System.Math.Asin(System.Math.Clamp(-2 * (y * z - w * x), -1, 1))),
					Deg(d * (float)System.Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
					Deg(d * (float)System.Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}
		static float Deg(float a) { return (a % 360 + 360) % 360; }

		internal Quaternion inverse { get { return new Quaternion(-x, -y, -z, w); } }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * q.inverse;
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Mathf {
		public const float PI = (float)System.Math.PI;
		public static float Sin(float a) { return (float)System.Math.Sin(a); }
		public static float Cos(float a) { return (float)System.Math.Cos(a); }
		public static float Tan(float a) { return (float)System.Math.Tan(a); }
		public static float Sqrt(float a) { return (float)System.Math.Sqrt(a); }
		public static float Pow(float a, float p) { return (float)System.Math.Pow(a, p); }
		public static float Abs(float a) { return System.Math.Abs(a); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		/// <summary>
		/// Unity's float Range can return max; NextDouble stays below 1, so this stub never returns
		/// max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		internal bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public enum Space { World, Self }
}

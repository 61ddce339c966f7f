// Stand-in for the Unity engine's math types: Vector2, Vector3, Quaternion, Color, Rect, Ray,
// Mathf and Random. Unity's left-handed axes: x right, y up, z forward. Lerp and Slerp return their
// target exactly at t >= 1, since the scripts end their animations on == tests.
using System;
using System.Globalization;

namespace UnityEngine {

public struct Vector2 {
	public float x;
	public float y;

	public Vector2(float x, float y) {
		this.x = x;
		this.y = y;
	}

	public static Vector2 zero { get { return new Vector2(0, 0); } }

	public static float Distance(Vector2 a, Vector2 b) {
		return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}

	public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
	public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
	// Equal within 1e-5, as in Unity.
	public static bool operator ==(Vector2 a, Vector2 b) { return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < 1e-10f; }
	public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

	public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
}

public struct Vector3 {
	public float x;
	public float y;
	public float z;

	public Vector3(float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	internal static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

	public Vector3 normalized {
		get {
			float m = magnitude;
			return m > 1e-5f ? this / m : zero;
		}
	}

	internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

	internal static Vector3 Cross(Vector3 a, Vector3 b) {
		return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
		if (t >= 1)
			return b;
		if (t <= 0)
			return a;
		return a + (b - a) * t;
	}

	public static Vector3 Reflect(Vector3 inDirection, Vector3 normal) {
		return inDirection - normal * (2 * Dot(normal, inDirection));
	}

	// Degrees between the two directions, 0 for a zero vector.
	public static float Angle(Vector3 a, Vector3 b) {
		float m = a.magnitude * b.magnitude;
		if (m < 1e-15f)
			return 0;
		return (float)(Math.Acos(Mathf.Clamp(Dot(a, b) / m, -1, 1)) * 180 / Math.PI);
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return a * d; }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static bool operator ==(Vector3 a, Vector3 b) { return Dot(a - b, a - b) < 1e-10f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

	public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
	/// <summary>
	/// Prints up to two decimals with trailing zeros dropped, as (1, 0.5, 0), unlike Unity, which
	/// prints a fixed number of decimals for every component.
	/// </summary>
	public override string ToString() { return "(" + Mathf.Format(x) + ", " + Mathf.Format(y) + ", " + Mathf.Format(z) + ")"; }
}

public struct Quaternion {
	public float x;
	public float y;
	public float z;
	public float w;

	public Quaternion(float x, float y, float z, float w) {
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}

	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

	internal static Quaternion AngleAxis(float angle, Vector3 axis) {
		Vector3 n = axis.normalized;
		double half = angle * Math.PI / 360;
		float s = (float)Math.Sin(half);
		return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
	}

	// Unity's order: z first, then x, then y.
	public static Quaternion Euler(float x, float y, float z) {
		return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
	}

	public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

	internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

	// Degrees of the turn from a to b, in 0 .. 180.
	public static float Angle(Quaternion a, Quaternion b) {
		Quaternion d = Inverse(a) * b;
		return (float)(Math.Atan2(new Vector3(d.x, d.y, d.z).magnitude, Math.Abs(d.w)) * 360 / Math.PI);
	}

	internal static Quaternion LookRotation(Vector3 forward, Vector3 up) {
		Vector3 f = forward.normalized;
		if (f == Vector3.zero)
			return identity;
		Vector3 r = Vector3.Cross(up, f).normalized;
		if (r == Vector3.zero)
			r = Vector3.Cross(Vector3.forward, f).normalized;
		Vector3 u = Vector3.Cross(f, r);
		// The rotation whose matrix has the columns r, u, f.
		float trace = r.x + u.y + f.z;
		Quaternion q;
		if (trace > 0) {
			float s = (float)Math.Sqrt(trace + 1) * 2;
			q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
		} else if (r.x > u.y && r.x > f.z) {
			float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
			q = new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
		} else if (u.y > f.z) {
			float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
			q = new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
		} else {
			float s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
		}
		return q.Normalized();
	}

	internal static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
		if (t >= 1)
			return b;
		if (t <= 0)
			return a;
		float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		float sign = 1;
		if (dot < 0) {
			dot = -dot;
			sign = -1;
		}
		double wa, wb;
		if (dot > 0.9995f) {
			wa = 1 - t;
			wb = t;
		} else {
			double theta = Math.Acos(dot);
			wa = Math.Sin((1 - t) * theta) / Math.Sin(theta);
			wb = Math.Sin(t * theta) / Math.Sin(theta);
		}
		wb *= sign;
		return new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w)).Normalized();
	}

	Quaternion Normalized() {
		float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
		return m > 0 ? new Quaternion(x / m, y / m, z / m, w / m) : identity;
	}

	// Degrees in [0, 360), read back in Unity's z, x, y order.
	public Vector3 eulerAngles {
		get {
			Vector3 r = this * Vector3.right;
			Vector3 u = this * Vector3.up;
			Vector3 f = this * Vector3.forward;
			double ex = Math.Asin(Mathf.Clamp(-f.y, -1, 1));
			double ey, ez;
			if (Math.Abs(f.y) < 0.99999f) {
				ey = Math.Atan2(f.x, f.z);
				ez = Math.Atan2(r.y, u.y);
			} else {
				ey = Math.Atan2(-r.z, r.x);
				ez = 0;
			}
			return new Vector3(Mathf.Repeat360(ex), Mathf.Repeat360(ey), Mathf.Repeat360(ez));
		}
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}

	/// <summary>
	/// Components must match exactly here, unlike Unity, whose == counts two rotations as equal
	/// once their dot product exceeds 0.999999.
	/// </summary>
	public static bool operator ==(Quaternion a, Quaternion b) { return a.x == b.x && a.y == b.y && a.z == b.z && a.w == b.w; }
	public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
	public override bool Equals(object o) { return o is Quaternion && this == (Quaternion)o; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode() ^ w.GetHashCode(); }
}

public struct Color {
	public float r;
	public float g;
	public float b;
	public float a;

	public Color(float r, float g, float b, float a) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}
}

public struct Rect {
	public float x;
	public float y;
	public float width;
	public float height;

	public Rect(float x, float y, float width, float height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }

	/// <summary>
	/// Prints bare numbers, as (10, -110, 100, 100), unlike Unity, which labels them x:, y:, width:
	/// and height:.
	/// </summary>
	public override string ToString() { return "(" + Mathf.Format(x) + ", " + Mathf.Format(y) + ", " + Mathf.Format(width) + ", " + Mathf.Format(height) + ")"; }
}

public struct Ray {
	public Vector3 origin;
	public Vector3 direction;

	public Ray(Vector3 origin, Vector3 direction) {
		this.origin = origin;
		this.direction = direction.normalized;
	}

	public Vector3 GetPoint(float distance) { return origin + direction * distance; }
}

public static class Mathf {
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Min(float a, float b) { return Math.Min(a, b); }
	public static int Min(int a, int b) { return Math.Min(a, b); }
	public static float Max(float a, float b) { return Math.Max(a, b); }
	public static int Max(int a, int b) { return Math.Max(a, b); }
	public static float Ceil(float f) { return (float)Math.Ceiling(f); }
	public static float Floor(float f) { return (float)Math.Floor(f); }
	public static float Round(float f) { return (float)Math.Round(f); }
	public static float Sign(float f) { return f >= 0 ? 1 : -1; }

	public static float Clamp(float value, float min, float max) {
		return value < min ? min : value > max ? max : value;
	}

	public static float Lerp(float a, float b, float t) {
		if (t >= 1)
			return b;
		if (t <= 0)
			return a;
		return a + (b - a) * t;
	}

	public static float PingPong(float t, float length) {
		float r = t % (length * 2);
		if (r < 0)
			r += length * 2;
		return length - Math.Abs(r - length);
	}

	public static float MoveTowards(float current, float target, float maxDelta) {
		if (Math.Abs(target - current) <= maxDelta)
			return target;
		return current + Math.Sign(target - current) * maxDelta;
	}

	internal static float Repeat360(double radians) {
		double d = radians * 180 / Math.PI % 360;
		float f = (float)(d < 0 ? d + 360 : d);
		// Adding 0 turns -0 into 0.
		return f >= 360 ? 0 : f + 0f;
	}

	internal static string Format(float f) { return (Math.Round(f, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture); }
}

public static class Random {
	/// <summary>
	/// The fixed seed 1 gives the same sequence on every run, unlike Unity, which seeds itself at
	/// startup. Values here also stay below 1, while Unity's Random.value can return 1.
	/// </summary>
	static System.Random generator = new System.Random(1);

	public static float value { get { return (float)generator.NextDouble(); } }
}

}

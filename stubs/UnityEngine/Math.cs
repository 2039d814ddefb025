// Stand-in for the Unity engine's math types (Vector3, Quaternion, Mathf, Color, Rect, Matrix4x4,
// AnimationCurve, LayerMask): Unity is not to be had here. Only the members the project calls.
using System;
using System.Collections.Generic;
using Num = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 v && v == this; }
		public override int GetHashCode () { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public override string ToString () { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
		internal Num.Vector3 N { get { return new Num.Vector3(x, y, z); } }
		internal static Vector3 From (Num.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		Num.Quaternion N { get { return new Num.Quaternion(x, y, z, w); } }
		static Quaternion From (Num.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }
		// Unity's order: z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) {
			return From(Num.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}
		public static Quaternion Euler (Vector3 e) { return Euler(e.x, e.y, e.z); }
		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			return From(Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis.N), angle * Mathf.Deg2Rad));
		}
		public static Quaternion Inverse (Quaternion q) { return From(Num.Quaternion.Inverse(q.N)); }
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) { return From(Num.Quaternion.Slerp(a.N, b.N, Mathf.Clamp01(t))); }
		public static Quaternion operator * (Quaternion a, Quaternion b) { return From(Num.Quaternion.Concatenate(b.N, a.N)); }
		public static Vector3 operator * (Quaternion q, Vector3 v) { return Vector3.From(Num.Vector3.Transform(v.N, q.N)); }
		public static Quaternion LookRotation (Vector3 forward) {
			Vector3 f = forward.normalized;
			float yaw = (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg;
			float pitch = -(float)Math.Asin(Mathf.Clamp(f.y, -1, 1)) * Mathf.Rad2Deg;
			return Euler(pitch, yaw, 0);
		}
		public Vector3 eulerAngles {
			get {
				float ex = (float)Math.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1));
				float ey = (float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				float ez = (float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
		}
		/// <summary>
		/// Angles are rounded to three decimals and wrapped into 0..360 here; Unity wraps into the
		/// same range but does not round.
		/// </summary>
		static float Wrap (float a) { a = (float)Math.Round(a % 360f, 3); return a < 0 ? a + 360f : a % 360f; }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Abs (float f) { return Math.Abs(f); }
		public static float Round (float f) { return (float)Math.Round(f); }
		public static float Min (float a, float b) { return Math.Min(a, b); }
		public static float Max (float a, float b) { return Math.Max(a, b); }
		public static int Min (int a, int b) { return Math.Min(a, b); }
		public static int Max (int a, int b) { return Math.Max(a, b); }
		public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp (int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01 (float v) { return Clamp(v, 0f, 1f); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float SmoothStep (float from, float to, float t) {
			t = Clamp01(t);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) : this(r, g, b, 1) {}
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color cyan { get { return new Color(0, 1, 1); } }
		public override string ToString () { return string.Format("RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	/// <summary>
	/// Holds only the three parts passed to TRS, not the sixteen elements of Unity's matrix, and
	/// has no other members.
	/// </summary>
	public struct Matrix4x4 {
		public Vector3 position, scale;
		public Quaternion rotation;
		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { position = pos, rotation = q, scale = s }; }
	}

	public struct Keyframe {
		public float time, value;
		public Keyframe (float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Keys with straight lines between them; flat before the first and after the last.</summary>
	public class AnimationCurve {
		public Keyframe[] keys;
		public AnimationCurve (params Keyframe[] keys) { this.keys = keys; }
		/// <summary>
		/// Unity's curve eases between keys along each key's tangents, so values between keys can
		/// differ from these straight-line ones.
		/// </summary>
		public float Evaluate (float t) {
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++) {
				if (t <= keys[i].time) {
					Keyframe a = keys[i - 1], b = keys[i];
					return a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int (LayerMask m) { return m.value; }
		public static implicit operator LayerMask (int v) { return new LayerMask { value = v }; }
		/// <summary>
		/// Fixed names here; Unity takes layer names from the project's settings, so a layer a
		/// project adds gives -1 in this stub.
		/// </summary>
		static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "player", "npc", "colliderside", "road" };
		public static int NameToLayer (string name) { return layers.IndexOf(name); }
	}
}

// Stand-in for the rest of the Unity engine that the project calls: immediate-mode GUI (recorded
// for the host to print), audio, renderers, particles, animation, camera, attributes and enums.
// Unity is not to be had here; each is plain state, nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum PrimitiveType { Cube }
	public enum QueueMode { CompleteOthers, PlayNow }
	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { LinuxPlayer, Android }

	public class HideInInspector : Attribute {}
	public class ExecuteInEditMode : Attribute {}

	public class GUIStyleState { public Color textColor; }
	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}
	public class GUISkin { public GUIStyle button = new GUIStyle(); }

	/// <summary>Each pass records what it draws; a button reads as pressed in the pass after the host clicked its caption.</summary>
	public static class GUI {
		public static Matrix4x4 matrix;
		public static GUISkin skin = new GUISkin();
		/// <summary>What the last pass drew, a line each.</summary>
		public static List<string> drawn = new List<string>();
		static List<string> pass = new List<string>();
		/// <summary>Set by the host: the caption clicked and the text typed, each taken by the next pass.</summary>
		public static string clicked, typed;
		internal static void BeginPass () { pass = new List<string>(); }
		internal static void EndPass () { drawn = pass; clicked = null; typed = null; }
		internal static void Record (string line) { pass.Add(line); }
		public static bool Button (Rect r, string text) { Record("[" + text + "]"); return text == clicked; }
		public static bool Button (Rect r, string text, GUIStyle style) { return Button(r, text); }
		public static string TextField (Rect r, string text) {
			if (typed != null) text = typed;
			Record("field: " + text);
			return text;
		}
		public static void BeginGroup (Rect r) { Record("group"); }
		public static void EndGroup () { Record("end group"); }
	}

	public static class GUILayout {
		public static void BeginVertical () {}
		public static void EndVertical () {}
		public static void Label (string text) { GUI.Record(text); }
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, isPlaying;
		public void Play () { isPlaying = true; }
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material[] m_materials = { new Material() };
		/// <summary>A copy, as in Unity.</summary>
		public Material[] materials { get { return (Material[])m_materials.Clone(); } set { m_materials = (Material[])value.Clone(); } }
		public Material material { get { return m_materials[0]; } set { m_materials[0] = value; } }
		public Material sharedMaterial { get { return material; } }
	}
	public class MeshRenderer : Renderer {}
	public class MeshFilter : Component {}

	public class ParticleSystem : Component {
		public Color startColor;
	}

	public class Animation : Behaviour {
		/// <summary>The clips asked for, in order.</summary>
		public List<string> played = new List<string>();
		public void PlayQueued (string clip, QueueMode mode) { played.Add(clip); }
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}
}

// Stand-in for the Unity engine's player loop and services (Application, Time, Input, Screen,
// SystemInfo, QualitySettings, PlayerPrefs, Resources, Debug, Gizmos): Unity is not to be had
// here. Host is the one entry for the program that plays the engine's part: it registers the
// build list and its scene builder, runs frames and reports what physics would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>What the host, not the game, does: builds scenes, runs frames, plays physics' part.</summary>
	public static class Host {
		internal static List<string> levels = new List<string>();
		internal static Action<string> builder;
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 acceleration;
		public static bool quit;

		public static void RegisterLevels (Action<string> build, params string[] names) { builder = build; levels = names.ToList(); }
		/// <summary>Runs build with Awake and OnEnable held back until it ends, as a scene loads.</summary>
		public static void Build (Action build) {
			World.building = true;
			try { build(); } finally { World.building = false; }
			foreach (GameObject go in World.objects.ToArray())
				foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray()) if (!b.awoken && go.activeInHierarchy) World.Wake(b);
		}
		/// <summary>Takes a built object out of the scene to serve Resources.Load(its name).</summary>
		public static void RegisterPrefab (GameObject prefab) {
			foreach (Transform t in prefab.transform.Walk()) World.objects.Remove(t.gameObject);
			prefabs[prefab.name] = prefab;
		}
		public static void Frame () { World.Frame(); }
		/// <summary>The active objects of the scene, in the order they were made.</summary>
		public static GameObject[] Scene () { return World.objects.Where(g => g.activeInHierarchy).ToArray(); }
		/// <summary>mover passes through trigger: OnTriggerEnter on both.</summary>
		public static void Trigger (GameObject mover, GameObject trigger) {
			World.SendAll(mover, "OnTriggerEnter", trigger.collider);
			World.SendAll(trigger, "OnTriggerEnter", mover.collider);
		}
		/// <summary>a hits b: OnCollisionEnter on both now, OnCollisionExit at the end of the next frame.</summary>
		public static void Collide (GameObject a, GameObject b) {
			World.SendAll(a, "OnCollisionEnter", new Collision(b.collider));
			World.SendAll(b, "OnCollisionEnter", new Collision(a.collider));
			World.exits.Add(Tuple.Create(a, b));
		}
		public static void DrawGizmos () {
			Gizmos.drawn.Clear();
			foreach (GameObject go in World.objects.ToArray()) World.SendAll(go, "OnDrawGizmos", null);
		}
	}

	internal static class World {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		internal static readonly List<Tuple<GameObject, GameObject>> exits = new List<Tuple<GameObject, GameObject>>();
		static readonly PriorityQueue<Tuple<MonoBehaviour, string>, Tuple<double, long>> invokes = new PriorityQueue<Tuple<MonoBehaviour, string>, Tuple<double, long>>();
		static readonly List<Tuple<Object, double>> destroys = new List<Tuple<Object, double>>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static long seq;

		internal static void Added (Component c) {
			if (c is Behaviour b && !building && c.gameObject.activeInHierarchy) Wake(b);
		}
		internal static void Wake (Behaviour b) {
			b.awoken = true;
			FillDefaults(b);
			Send(b, "Awake", null);
			if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable", null);
		}
		/// <summary>As Unity's serializer leaves them: empty lists, arrays, strings and curves.</summary>
		static void FillDefaults (Behaviour b) {
			// Only public instance fields are filled, and only strings, arrays, List<> and
			// AnimationCurve. Unity's serializer also fills private [SerializeField] fields and
			// serializable class instances.
			foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				if (f.GetValue(b) != null || f.IsInitOnly) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(b, "");
				else if (t.IsArray) f.SetValue(b, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(b, Activator.CreateInstance(t));
				else if (t == typeof(AnimationCurve)) f.SetValue(b, new AnimationCurve());
			}
		}
		internal static void Activate (GameObject go) {
			if (building) return;
			foreach (Transform t in go.transform.Walk()) {
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>().ToArray()) {
					if (!b.awoken) Wake(b);
					else if (b.enabled) Send(b, "OnEnable", null);
				}
			}
		}

		static MethodInfo Find (Type type, string name) {
			Tuple<Type, string> key = Tuple.Create(type, name);
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[key] = m;
		}
		/// <summary>Calls the message on one component, as Unity does: an exception is logged and play goes on.</summary>
		internal static bool Send (Component c, string name, object arg) {
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
			return true;
		}
		internal static void SendAll (GameObject go, string name, object arg) {
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Send(c, name, arg);
		}
		static List<MonoBehaviour> Running () {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) foreach (Component c in go.components) if (c is MonoBehaviour b && b.enabled && b.awoken) list.Add(b);
			return list;
		}
		static void Each (string name) {
			foreach (MonoBehaviour b in Running())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, name, null);
		}

		internal static void Invoke (MonoBehaviour b, string name, float delay) {
			invokes.Enqueue(Tuple.Create(b, name), Tuple.Create(Time.now + delay, seq++));
		}
		internal static void DestroyLater (Object o, float delay) { destroys.Add(Tuple.Create(o, Time.now + delay)); }
		internal static void DestroyNow (Object o) {
			if (o is GameObject go) {
				foreach (Transform t in go.transform.Walk()) {
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components) c.destroyed = true;
					objects.Remove(t.gameObject);
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			} else if (o is Component c && !(o is Transform)) {
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		internal static void Frame () {
			Time.Advance();
			Gizmos.drawn.Clear();
			foreach (MonoBehaviour b in Running())
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start", null); }
			// FixedUpdate runs exactly once a frame while timeScale is above zero, with no fixed
			// timestep: unlike Unity, which runs it zero or more times a frame to keep to its
			// fixed interval.
			if (Time.timeScale > 0) Each("FixedUpdate");
			Each("Update");
			while (invokes.TryPeek(out Tuple<MonoBehaviour, string> call, out Tuple<double, long> due) && due.Item1 <= Time.now + 1e-6) {
				invokes.Dequeue();
				if (call.Item1 && call.Item1.gameObject.activeInHierarchy && !Send(call.Item1, call.Item2, null))
					Debug.Log("Trying to Invoke method: " + call.Item1.GetType().Name + "." + call.Item2 + " couldn't be called.");
			}
			Each("LateUpdate");
			GUI.BeginPass();
			Each("OnGUI");
			GUI.EndPass();
			foreach (Tuple<GameObject, GameObject> e in exits.ToArray()) {
				if (e.Item1) SendAll(e.Item1, "OnCollisionExit", new Collision(e.Item2.collider));
				if (e.Item2) SendAll(e.Item2, "OnCollisionExit", new Collision(e.Item1.collider));
			}
			exits.Clear();
			foreach (Tuple<Object, double> d in destroys.ToArray())
				if (d.Item2 <= Time.now + 1e-6) { destroys.Remove(d); if (d.Item1) DestroyNow(d.Item1); }
		}

		internal static void LoadLevel (string name) {
			int index = Host.levels.IndexOf(name);
			if (index < 0) { Debug.Log("Level '" + name + "' couldn't be loaded because it is not added to the build settings."); return; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			Application.loadedLevelName = name;
			Application.loadedLevel = index;
			Time.levelStart = Time.now;
			Host.Build(() => Host.builder(name));
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// The platform is always LinuxPlayer here, where Unity reports the platform it runs on, so
		/// code that branches on Android or the editor takes the Linux path.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>False while an editor would draw gizmos outside play.</summary>
		public static bool isPlaying = true;
		/// <summary>
		/// The old scene is destroyed and the new one is built before this returns, so code after
		/// the call already sees the new level; Unity finishes the load in a later frame.
		/// </summary>
		public static void LoadLevel (string name) { World.LoadLevel(name); }
		public static void Quit () { Host.quit = true; }
	}

	public static class Time {
		internal static double now, levelStart;
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
		/// <summary>
		/// deltaTime is a fixed 0.02 seconds scaled by timeScale, for example 0.01 at a timeScale
		/// of 0.5 and 0 when paused: unlike Unity, which measures the real time of each frame.
		/// </summary>
		internal static void Advance () { deltaTime = 0.02f * timeScale; now += deltaTime; }
	}

	public static class Input {
		public static Vector3 acceleration { get { return Host.acceleration; } }
		/// <summary>
		/// An axis the host has not set reads as 0 here, where Unity throws for an axis not set up
		/// in its input settings.
		/// </summary>
		public static float GetAxis (string name) { return Host.axes.TryGetValue(name, out float v) ? v : 0; }
		public static bool GetKey (KeyCode key) { return Host.keys.Contains(key); }
	}

	public static class Screen {
		/// <summary>
		/// The screen size is fixed at 800 by 480, where Unity reports the real window or display.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class SystemInfo {
		/// <summary>
		/// This is the memory the .NET runtime may use, in megabytes, which can be less than the
		/// machine's physical memory that Unity reports.
		/// </summary>
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		/// <summary>No graphics device here.</summary>
		public static int graphicsMemorySize { get { return 0; } }
	}

	public static class QualitySettings {
		static int level = 3;
		public static int GetQualityLevel () { return level; }
		public static void SetQualityLevel (int index) { level = index; }
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder, written by Save.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string File { get { return Path.Combine(Environment.CurrentDirectory, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (System.IO.File.Exists(File))
						foreach (string line in System.IO.File.ReadAllLines(File)) { int i = line.IndexOf('\t'); if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1); }
				}
				return values;
			}
		}
		static void Set (string key, string value) { Values[key] = value; }
		public static void Save () { System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value)); }
		public static bool HasKey (string key) { return Values.ContainsKey(key); }
		public static void DeleteAll () { Values.Clear(); }
		public static int GetInt (string key, int def = 0) { return HasKey(key) ? int.Parse(Values[key]) : def; }
		public static float GetFloat (string key, float def = 0) { return HasKey(key) ? float.Parse(Values[key], System.Globalization.CultureInfo.InvariantCulture) : def; }
		public static string GetString (string key, string def = "") { return HasKey(key) ? Values[key] : def; }
		public static void SetInt (string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat (string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString (string key, string value) { Set(key, value); }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		/// <summary>Resources/NAME.xml beside the program, else the prefab the host registered, else null.</summary>
		public static Object Load (string name) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".xml");
			if (File.Exists(file)) return new TextAsset { name = name, text = File.ReadAllText(file) };
			return Host.prefabs.TryGetValue(name, out GameObject go) ? go : null;
		}
	}

	/// <summary>The console goes to standard error, apart from the screen the host prints; lines and rays are recorded with the gizmos.</summary>
	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine(message); }
		public static void DrawLine (Vector3 a, Vector3 b) { DrawLine(a, b, Color.white); }
		public static void DrawLine (Vector3 a, Vector3 b, Color c) { Gizmos.Record("line", a, b, c); }
		public static void DrawRay (Vector3 a, Vector3 dir) { Gizmos.Record("ray", a, dir, Color.white); }
	}

	/// <summary>Nothing is drawn here: each frame and each gizmo pass records its lines and rays for the host to print.</summary>
	public static class Gizmos {
		public static Color color;
		/// <summary>What was drawn since the frame or the gizmo pass began, a line each.</summary>
		public static readonly List<string> drawn = new List<string>();
		internal static void Record (string kind, Vector3 from, Vector3 to, Color c) { drawn.Add(kind + " " + from + " " + to + " " + c); }
		public static void DrawRay (Vector3 from, Vector3 dir) { Record("ray", from, dir, color); }
		public static void DrawLine (Vector3 from, Vector3 to) { Record("line", from, to, color); }
	}
}

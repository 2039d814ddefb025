// Stand-in for the Unity engine's scene objects (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): Unity is not to be had here. One in-memory scene; messages go out by
// name through reflection (World.cs). Only the members the project calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string m_name = "";
		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static implicit operator bool (Object o) { return !IsNull(o); }
		static bool IsNull (Object o) { return (object)o == null || o.destroyed; }
		public static bool operator == (Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object u && this == u; }
		public override int GetHashCode () { return base.GetHashCode(); }
		public override string ToString () { return name; }

		public static void Destroy (Object o) { Destroy(o, 0); }
		public static void Destroy (Object o, float delay) { if (o) World.DestroyLater(o, delay); }
		public static void DestroyImmediate (Object o) { if (o) World.DestroyNow(o); }
		public static void DontDestroyOnLoad (Object o) {
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}
		public static T FindObjectOfType<T> () where T : Object {
			foreach (GameObject go in World.objects.ToArray())
				if (go.activeInHierarchy) foreach (Component c in go.components) if (c is T t) return t;
			return null;
		}
		public static Object Instantiate (Object original) {
			GameObject go = original as GameObject;
			// A Component given here throws as if it were null, unlike Unity, which clones the
			// component's GameObject and returns the copied component.
			if (go == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject copy = go.Clone(null);
			copy.name = go.name + "(Clone)";
			World.Activate(copy);
			return copy;
		}
		internal Object CloneFields () { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool m_active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject () : this("New Game Object") {}
		public GameObject (string name) {
			this.name = name;
			World.objects.Add(this);
			transform = AddComponent<Transform>();
		}
		GameObject (string name, bool inScene) { this.name = name; }

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return m_active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) {
			if (m_active == value) return;
			bool was = activeInHierarchy;
			m_active = value;
			// Deactivating sends nothing here, unlike Unity, which sends OnDisable to the object's
			// enabled behaviours.
			if (!was && activeInHierarchy) World.Activate(this);
		}

		public T AddComponent<T> () where T : Component, new() { return (T)AddComponent(typeof(T)); }
		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.m_gameObject = this;
			components.Add(c);
			World.Added(c);
			return c;
		}
		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent (string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponents<T> () { return components.OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T> () {
			List<T> found = new List<T>();
			foreach (Transform t in transform.Walk()) if (t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponents<T>());
			return found.ToArray();
		}
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage (string method) { SendMessage(method, null); }
		public void SendMessage (string method, object value) {
			bool received = false;
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour) received |= World.Send(c, method, value);
			// A missing receiver is only logged with Debug.Log here, where Unity logs it as an
			// error.
			if (!received) Debug.Log("SendMessage " + method + " has no receiver!");
		}

		public static GameObject Find (string name) {
			// Only whole names match here, unlike Unity, which also takes a path such as
			// parent/child.
			return World.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return World.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject CreatePrimitive (PrimitiveType type) {
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>();
			return go;
		}

		/// <summary>A copy of this object and its children, with each component's fields copied.</summary>
		internal GameObject Clone (Transform parent) {
			GameObject copy = new GameObject(name, false) { tag = tag, layer = layer, m_active = m_active };
			World.objects.Add(copy);
			foreach (Component c in components) {
				Component cc = (Component)c.CloneFields();
				cc.m_gameObject = copy;
				cc.ResetLifecycle();
				copy.components.Add(cc);
				if (cc is Transform t) { copy.transform = t; t.children = new List<Transform>(); t.m_parent = parent; if (parent != null) parent.children.Add(t); }
			}
			foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		internal GameObject m_gameObject;
		internal virtual void ResetLifecycle () {}
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public T GetComponent<T> () { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent (string type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponents<T> () { return m_gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T> () { return m_gameObject.GetComponentsInChildren<T>(); }
		public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
		public Renderer renderer { get { return m_gameObject.renderer; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public Camera camera { get { return m_gameObject.camera; } }
		public void SendMessage (string method, object value) { m_gameObject.SendMessage(method, value); }
	}

	public class Behaviour : Component {
		internal bool awoken, started;
		bool m_enabled = true;
		internal override void ResetLifecycle () { awoken = started = false; }
		public bool enabled {
			get { return m_enabled; }
			set {
				if (m_enabled == value) return;
				m_enabled = value;
				// Disabling sends nothing here, unlike Unity, which sends OnDisable.
				if (value && awoken && gameObject.activeInHierarchy) World.Send(this, "OnEnable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string method, float delay) { World.Invoke(this, method, delay); }
		public static void print (object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		internal Transform m_parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return m_parent; }
			set {
				Vector3 p = position; Quaternion r = rotation;
				if (m_parent != null) m_parent.children.Remove(this);
				m_parent = value;
				if (value != null) value.children.Add(this);
				// World position and rotation are kept but world scale is not, unlike Unity, which
				// keeps the world scale too.
				position = p; rotation = r;
			}
		}
		public Transform root { get { return m_parent == null ? this : m_parent.root; } }
		internal IEnumerable<Transform> Walk () {
			yield return this;
			foreach (Transform c in children.ToArray()) foreach (Transform t in c.Walk()) yield return t;
		}
		public Transform FindChild (string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		Vector3 Scaled (Vector3 v) { return new Vector3(v.x * localScale.x, v.y * localScale.y, v.z * localScale.z); }
		internal Vector3 lossyScale {
			get { Vector3 s = m_parent == null ? Vector3.one : m_parent.lossyScale; return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z); }
		}
		public Vector3 position {
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>
		/// Only this transform's own localScale is applied, unlike Unity, which applies every
		/// parent's scale as well; InverseTransformPoint likewise divides by localScale alone.
		/// </summary>
		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Scaled(p); }
		public Vector3 TransformPoint (float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}
		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection (Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Rotate (Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate (Vector3 eulers, Space space) {
			if (space == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}
		public void Rotate (Vector3 axis, float angle, Space space) {
			if (space == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void Translate (Vector3 move) { position = position + rotation * move; }
		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			if (d.magnitude > 1e-5f) rotation = Quaternion.LookRotation(d);
		}
	}
}

// Stand-in of the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform, as the scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b) {
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && this == null; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		// Deferred to the end of the frame.
		public static void Destroy(Object obj) { if ((object)obj != null) Engine.toDestroy.Add(obj); }
		public static void DontDestroyOnLoad(Object obj) {
			var go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go) go.transform.root.gameObject.kept = true;
		}
		public static Object Instantiate(Object original) { return Engine.Copy(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Copy(original, position, rotation); }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool prefab, kept;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			prefab = Engine.makingPrefabs;
			if (!prefab) Engine.scene.Add(this);
			else Engine.prefabs.Add(this);
			transform = (Transform)AddComponent(typeof(Transform));
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Activating wakes pending components but sends no OnEnable, and deactivating sends no
		/// OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; if (value) Engine.AwakePending(); }

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.AwakePending();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { foreach (var c in components) if (c.GetType().Name == type && !c.destroyed) return c; return null; }

		// By name, or by path "A/B/C" from a root; active scene objects only.
		public static GameObject Find(string name) {
			var path = name.Trim('/').Split('/');
			foreach (var go in Engine.scene) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				var t = go.transform;
				int i = path.Length - 1;
				while (i >= 0 && t != null && t.name == path[i]) { t = t.parent; i--; }
				if (i < 0 && (path.Length == 1 || t == null)) return go;
			}
			return null;
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Camera camera { get { return go.camera; } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field: changing it sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine { internal IEnumerator routine; internal MonoBehaviour owner; internal float wakeTime; internal int frame; }

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class ExecuteInEditMode : Attribute { }

	public enum Space { Self }

	// Rotation about z only (2D); local position, euler angles and scale make the local-to-world matrix.
	public sealed class Transform : Component, IEnumerable {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		internal Vector3 euler;
		public Vector3 localScale = Vector3.one;

		public Vector3 localEulerAngles {
			get { var e = euler; e.z = Mathf.Repeat(e.z, 360); return e; }
			set { euler = value; }
		}
		internal float worldZ { get { return euler.z + (_parent != null ? _parent.worldZ : 0); } }
		internal Matrix4x4 localToWorld {
			get {
				var m = Matrix4x4.TRS(localPosition, euler.z, localScale);
				return _parent != null ? _parent.localToWorld * m : m;
			}
		}
		public Vector3 position {
			get { var p = localToWorld.MultiplyPoint(Vector3.zero); p.z = _parent != null ? _parent.position.z + localPosition.z : localPosition.z; return p; }
			set {
				if (_parent == null) { localPosition = value; return; }
				var p = _parent.localToWorld.inverse.MultiplyPoint(value);
				p.z = value.z - _parent.position.z;
				localPosition = p;
			}
		}
		public Vector3 eulerAngles {
			get { var e = euler; e.z = Mathf.Repeat(worldZ, 360); return e; }
			set { euler = value; euler.z = value.z - (_parent != null ? _parent.worldZ : 0); }
		}
		public Quaternion rotation {
			get { return Quaternion.Euler(0, 0, worldZ); }
			set { eulerAngles = new Vector3(0, 0, value.eulerAngles.z); }
		}
		public Vector3 lossyScale {
			get { var s = localScale; return _parent != null ? Vector3.Scale(_parent.lossyScale, s) : s; }
		}

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position, s = lossyScale; float z = worldZ;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p;
				euler.z = z - (value != null ? value.worldZ : 0);
				var ps = value != null ? value.lossyScale : Vector3.one;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}
		internal void Detach() { if (_parent != null) _parent.children.Remove(this); _parent = null; }
		internal void SetParentLocal(Transform p) { _parent = p; p.children.Add(this); }

		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		// A child by name, or a descendant by path "B/C".
		public Transform Find(string path) {
			var t = this;
			foreach (var part in path.Split('/')) { t = t.children.Find(c => c.name == part); if (t == null) break; }
			return t;
		}
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo) {
			if (relativeTo == Space.Self) translation = rotation * translation;
			position = position + translation;
		}
		public void Rotate(Vector3 eulers) { euler = euler + eulers; }
	}
}

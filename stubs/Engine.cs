// Stand-in of the Unity engine's player loop (the host's API, Engine), Time, Application, Screen, Debug and Handheld.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		static Dictionary<int, Tuple<string, Action>> scenes = new Dictionary<int, Tuple<string, Action>>();
		internal static List<GameObject> scene = new List<GameObject>(), prefabs = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static int hold, frameCount;
		internal static int requestedLevel = -1;

		public static bool makingPrefabs;
		public static List<Drawn> drawn = new List<Drawn>();
		public struct Drawn { public Texture texture; public Rect rect; public Color color; }
		public static int exceptions;
		public static bool quit;

		public static void RegisterScene(int index, string name, Action build) { scenes[index] = Tuple.Create(name, build); }

		public static void LoadLevel(int index) {
			requestedLevel = -1;
			foreach (var go in scene.ToArray()) if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyNow(go);
			scene.RemoveAll(g => g.destroyed);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Item1;
			hold++;
			try { scenes[index].Item2(); } catch (Exception e) { Report(e); }
			hold--;
			AwakePending();
		}

		public static void SetKey(KeyCode key, bool held) { if (held) Input.hostKeys.Add(key); else Input.hostKeys.Remove(key); }
		public static void SetTouch(bool down, Vector2 position) { Input.hostTouch = down; Input.hostTouchPos = Input.hostPointer = position; }
		public static void SetMouse(bool down, Vector2 position) { Input.hostMouse = down; Input.hostPointer = position; }

		public static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToArray(); }

		public static void Frame() {
			frameCount++;
			Time.realtimeSinceStartup = (float)(Time.realTime += 1 / 60.0);
			Time.deltaTime = Time.timeScale / 60f;
			Time.time = (float)(Time.frameTime += Time.timeScale / 60.0);
			Input.NewFrame();
			for (bool any = true; any; ) {
				any = false;
				foreach (var mb in Behaviours())
					if (mb.awoken && !mb.started && mb.enabled) { mb.started = any = true; Call(mb, "Start"); }
			}
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.frameTime + 1e-5f) {
				Time.time = (float)(Time.fixedTime += Time.fixedDeltaTime);
				Time.deltaTime = Time.fixedDeltaTime;
				Send("FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
			}
			Time.time = (float)Time.frameTime;
			Time.deltaTime = Time.timeScale / 60f;
			Send("Update");
			foreach (var c in coroutines.ToArray()) {
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
				else if (c.frame < frameCount && Time.time >= c.wakeTime) Step(c);
			}
			Send("LateUpdate");
			drawn.Clear();
			// OnGUI runs once a frame here, with a single event that is MouseDown, MouseUp or else
			// Repaint; Unity calls OnGUI several times a frame, with a Layout event and an event
			// for each input.
			Event.current = new Event { type = Input.GetMouseButtonDown(0) ? EventType.MouseDown : Input.GetMouseButtonUp(0) ? EventType.MouseUp : EventType.Repaint };
			foreach (var mb in Behaviours())
				if (mb.started && mb.enabled && Method(mb.GetType(), "OnGUI") != null) { GUI.color = Color.white; GUI.matrix = Matrix4x4.identity; Call(mb, "OnGUI"); }
			while (toDestroy.Count > 0) { var o = toDestroy[0]; toDestroy.RemoveAt(0); DestroyNow(o); }
			scene.RemoveAll(g => g.destroyed);
			if (requestedLevel >= 0) LoadLevel(requestedLevel);
		}

		public static void Reset() {
			foreach (var go in scene.Concat(prefabs).ToArray()) DestroyNow(go);
			scene.Clear(); prefabs.Clear(); toDestroy.Clear(); coroutines.Clear(); scenes.Clear(); drawn.Clear();
			hold = 0; requestedLevel = -1; makingPrefabs = false; exceptions = 0; quit = false;
			Input.Clear();
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0; Time.frameTime = Time.fixedTime = Time.realTime = 0; Time.timeScale = 1;
			GUI.color = Color.white; GUI.matrix = Matrix4x4.identity; Event.current = new Event();
			AudioListener.volume = 1;
			Random.Reset();
			Physics2D.Clear();
			PlayerPrefs.Load();
		}

		// Active, not destroyed scene behaviours, in the order of their objects.
		static List<MonoBehaviour> Behaviours() {
			var list = new List<MonoBehaviour>();
			foreach (var go in scene.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var c in go.components) if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
			return list;
		}
		static void Send(string message) {
			foreach (var mb in Behaviours()) if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, message);
		}
		// Sends a message to the enabled behaviours of an active object.
		internal static void Send(GameObject go, string message, object arg) {
			if (!go.destroyed && go.activeInHierarchy)
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && !c.destroyed) Call((MonoBehaviour)c, message, arg);
		}

		static MethodInfo Method(Type t, string name) {
			var key = Tuple.Create(t, name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (var b = t; m == null && b != typeof(MonoBehaviour); b = b.BaseType)
					m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[key] = m;
			}
			return m;
		}
		static void Call(MonoBehaviour mb, string name, params object[] args) {
			var m = Method(mb.GetType(), name);
			if (m == null) return;
			try {
				var r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
				if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
			} catch (TargetInvocationException e) { Report(e.InnerException); }
		}
		internal static void Report(Exception e) { Console.Error.WriteLine(e); exceptions++; }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c) {
			c.frame = frameCount;
			bool more;
			try { more = c.routine.MoveNext(); } catch (Exception e) { Report(e); more = false; }
			if (!more) { coroutines.Remove(c); return; }
			// Only WaitForSeconds delays a coroutine here; any other yielded value, such as a
			// nested coroutine, resumes it on the next frame, while Unity waits for that coroutine
			// to finish.
			var w = c.routine.Current as WaitForSeconds;
			c.wakeTime = w != null ? Time.time + w.seconds : 0;
		}

		// Awake for every component of an active scene object that has not had it (a source that plays on awake starts), unless a scene or copy is being built.
		internal static void AwakePending() {
			if (hold > 0) return;
			foreach (var go in scene.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var c in go.components.ToArray()) {
						var mb = c as MonoBehaviour;
						if (mb != null && !mb.awoken && !mb.destroyed) { mb.awoken = true; Call(mb, "Awake"); }
						var a = c as AudioSource;
						if (a != null && a.playOnAwake && !a.awoken) { a.awoken = true; a.Play(); }
					}
		}

		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			var go = o as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (var c in go.components) c.destroyed = true;
				go.transform.Detach();
				prefabs.Remove(go);
			} else if (o is Component) {
				if (o is Transform) return;
				((Component)o).gameObject.components.Remove((Component)o);
			}
			o.destroyed = true;
		}

		// Instantiate: an active scene copy of the object's hierarchy; Awake once the whole copy stands.
		internal static Object Copy(Object original, Vector3? position, Quaternion? rotation) {
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			bool making = makingPrefabs;
			makingPrefabs = false;
			hold++;
			var root = Clone(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						if (!f.IsNotSerialized && !f.IsInitOnly && Copyable(f.FieldType)) f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
			root.transform.position = position ?? src.transform.position;
			if (rotation != null) root.transform.rotation = rotation.Value;
			hold--;
			makingPrefabs = making;
			AwakePending();
			return map[original];
		}
		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.SetActive(src.activeSelf);
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.euler = src.transform.euler;
			go.transform.localScale = src.transform.localScale;
			if (parent != null) go.transform.SetParentLocal(parent);
			foreach (var c in src.components) if (!(c is Transform) && !c.destroyed) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in src.transform) Clone(child.gameObject, go.transform, map);
			return go;
		}
		// The fields Unity copies: values, strings, engine objects, arrays, serializable classes.
		static bool Copyable(Type t) {
			// A List field is left out because List counts as IEnumerable, while Unity copies
			// lists.
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray || (t.IsSerializable && !typeof(IEnumerable).IsAssignableFrom(t));
		}
		static object CopyValue(object v, Dictionary<Object, Object> map) {
			if (v == null || v is string || v.GetType().IsValueType) return v;
			Object m;
			if (v is Object) return map.TryGetValue((Object)v, out m) ? m : v;
			var a = v as Array;
			if (a != null) {
				var b = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			var n = Activator.CreateInstance(v.GetType(), true);
			foreach (var f in v.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) f.SetValue(n, CopyValue(f.GetValue(v), map));
			return n;
		}
	}

	public static class Time {
		// One frame is 1/60 s of unscaled time; time and deltaTime are scaled; during FixedUpdate they are the fixed step's.
		public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f, realtimeSinceStartup;
		internal static double frameTime, fixedTime, realTime;
	}

	public static class Screen {
		/// <summary>
		/// A fixed portrait size, unlike Unity, which reports the real screen.
		/// </summary>
		public static int width = 720, height = 1280;
		public static int sleepTimeout;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public enum SystemLanguage { English, Russian }

	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName;
		/// <summary>
		/// Always English here, unlike Unity, which reads the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static void LoadLevel(int index) { Engine.requestedLevel = index; }
		/// <summary>
		/// Only sets a flag for the host; Unity closes the player.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
		/// <summary>
		/// Prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine(url); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		/// <summary>
		/// Draws nothing; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Handheld {
		/// <summary>
		/// Prints a line instead of vibrating the device.
		/// </summary>
		public static void Vibrate() { Console.WriteLine("Vibrate"); }
	}
}

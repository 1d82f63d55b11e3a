// Stand-in of the Unity engine's camera, renderers, sprites, textures, materials, audio (timing only), PlayerPrefs and UnityEngine.UI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		// The active camera tagged MainCamera.
		public static Camera main {
			// A disabled Camera component is not skipped here, unlike Unity, which returns the
			// first enabled camera tagged MainCamera.
			get { return Engine.scene.Where(g => !g.destroyed && g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c); }
		}
		// Orthographic: screen origin bottom-left, orthographicSize is half the screen's height in world units.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			// The camera's rotation is ignored and the projection is always orthographic, whereas
			// Unity uses the camera's own rotation and projection.
			float unit = 2 * orthographicSize / Screen.height;
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Bounds bounds { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) {
			var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
			return new Sprite { texture = texture, rect = rect, bounds = new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0), size) };
		}
	}

	public class Material : Object {
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		internal Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	public class Renderer : Component {
		public int sortingOrder;
		Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		// From the sprite's size and the transform (rotation left out).
		public override Bounds bounds {
			get {
				if (!sprite) return base.bounds;
				var s = transform.lossyScale;
				var b = sprite.bounds;
				return new Bounds(transform.position + Vector3.Scale(b.center, s), new Vector3(Mathf.Abs(b.size.x * s.x), Mathf.Abs(b.size.y * s.y), 0));
			}
		}
	}

	public class AudioClip : Object {
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	// Timing only: playing lasts the clip's length over the pitch, in real time, or until stopped if it loops.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool playOnAwake, loop;
		internal bool awoken;
		float end = -1;
		public void Play() { end = clip ? Time.realtimeSinceStartup + clip.length / Mathf.Abs(pitch) : -1; }
		public void Stop() { end = -1; }
		public bool isPlaying { get { return end >= 0 && (loop || Time.realtimeSinceStartup < end); } }
	}

	public class AudioListener : Behaviour { public static float volume = 1; }

	// Ints, floats and strings in a plain text file (PLAYERPREFS_PATH or ./playerprefs.txt), saved on every change.
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs;
		static string path;
		static PlayerPrefs() { Load(); }
		internal static void Load() {
			path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";
			prefs = new Dictionary<string, object>();
			if (File.Exists(path))
				foreach (var line in File.ReadAllLines(path)) {
					var p = line.Split(new[] { '\t' }, 3);
					if (p.Length < 3) continue;
					prefs[p[1]] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
				}
		}
		public static void Save() {
			File.WriteAllLines(path, prefs.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
		static T Get<T>(string key, T defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		static void Set(string key, object value) { prefs[key] = value; Save(); }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour { public Sprite sprite; }
	public class Button : Behaviour { public bool interactable = true; }
	public class Text : Behaviour { public string text; }
}

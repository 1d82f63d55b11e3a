// Stand-in of the Unity engine's input (fed by the host through Engine) and immediate-mode GUI (recorded for the host).
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Only five keys exist here, so parsing any other Unity key name fails, unlike Unity's
	/// KeyCode, which lists every key.
	/// </summary>
	public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static HashSet<KeyCode> hostKeys = new HashSet<KeyCode>();
		internal static bool hostTouch, hostMouse;
		internal static Vector2 hostTouchPos, hostPointer;
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), prev = new HashSet<KeyCode>();
		static bool touchWas, mouseHeld, mouseWas;
		static Vector2 lastTouchPos;

		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;

		// The host's input, taken at the start of a frame.
		internal static void NewFrame() {
			prev = held;
			held = new HashSet<KeyCode>(hostKeys);
			if (hostTouch) touches = new[] { new Touch { position = hostTouchPos, phase = !touchWas ? TouchPhase.Began : hostTouchPos != lastTouchPos ? TouchPhase.Moved : TouchPhase.Stationary } };
			else touches = touchWas ? new[] { new Touch { position = hostTouchPos, phase = TouchPhase.Ended } } : new Touch[0];
			touchWas = hostTouch;
			lastTouchPos = hostTouchPos;
			mouseWas = mouseHeld;
			mouseHeld = hostTouch || hostMouse;
			mousePosition = hostPointer;
		}
		internal static void Clear() {
			hostKeys.Clear(); held.Clear(); prev.Clear();
			hostTouch = hostMouse = touchWas = mouseHeld = mouseWas = false;
			touches = new Touch[0];
			mousePosition = hostTouchPos = hostPointer = lastTouchPos = Vector2.zero;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !prev.Contains(key); }
		/// <summary>
		/// Only button 0 is modelled, so any other button reads as never pressed, whereas Unity
		/// also reports buttons 1 and 2 (right and middle).
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWas; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseWas; }
		public static void ResetInputAxes() { held.Clear(); mouseHeld = false; }
	}

	public enum EventType { MouseDown, MouseUp, Repaint }

	public class Event {
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public enum ScaleMode { StretchToFill, ScaleToFit }

	public class GUIStyleState { public Texture2D background; }

	[System.Serializable]
	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public float fixedWidth;
	}

	public static class GUI {
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawTexture(Rect position, Texture image) { DrawTextureWithTexCoords(position, image, new Rect(0, 0, 1, 1)); }
		/// <summary>
		/// The scale mode is ignored, so the image always stretches to fill the rectangle, unlike
		/// Unity, where ScaleToFit keeps the image's aspect ratio inside it.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) {
			Vector2 a = matrix.MultiplyPoint(new Vector2(position.xMin, position.yMin)), b = matrix.MultiplyPoint(new Vector2(position.xMax, position.yMax));
			var r = new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y));
			Engine.drawn.Add(new Engine.Drawn { texture = image, rect = r, color = color });
		}

		// The mouse in GUI coordinates (origin top-left, through GUI.matrix).
		static Vector2 Mouse() { return GUIUtility.ScreenToGUIPoint(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)); }
		public static bool Button(Rect position, string text) { return Event.current.type == EventType.MouseUp && position.Contains(Mouse()); }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) {
			var m = Mouse();
			if (Input.GetMouseButton(0) && position.Contains(m)) return Mathf.Lerp(leftValue, rightValue, (m.x - position.x) / position.width);
			return value;
		}
	}

	public static class GUIUtility {
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) {
			GUI.matrix = Matrix4x4.TRS(pivotPoint, 0, Vector3.one) * Matrix4x4.TRS(Vector3.zero, angle, Vector3.one) * Matrix4x4.TRS(-pivotPoint, 0, Vector3.one) * GUI.matrix;
		}
		public static Vector2 ScreenToGUIPoint(Vector2 screenPoint) { return GUI.matrix.inverse.MultiplyPoint(screenPoint); }
	}

	public class GUIText : Behaviour { public string text; }
	public class GUITexture : Behaviour { }
	public class TextMesh : Component { public string text; }
}

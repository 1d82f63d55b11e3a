/*
 * Stores a bool in PlayerPrefs as the int 1 or 0, and a Vector2 as two floats under the key with
 * "X" and "Y" appended.
 */
using UnityEngine;

// Static helpers: random sign, point in rect, saved settings over PlayerPrefs, layers.
public class Sys {
	
	public static int RandomSign () {
		// Range(0, 2) gives 0 or 1, which maps to -1 or 1.
		return Random.Range(0, 2) * 2 - 1;
	}
	
	public static bool POverlap (Vector2 point, Rect rect) {
		return GameUI.POverlap(point, rect);
	}
	
	public static int BoolToInt (bool value) {
		return value ? 1 : 0;
	}
	
	public static void SaveInt (string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static int LoadInt (string key) { return PlayerPrefs.GetInt(key); }
	
	public static void SaveBool (string key, bool value) { PlayerPrefs.SetInt(key, BoolToInt(value)); }
	/// <summary>
	/// Any stored value other than 1, including a missing key, reads as false.
	/// </summary>
	public static bool LoadBool (string key) { return PlayerPrefs.GetInt(key) == 1; }
	
	public static void SaveFloat (string key, float value) { PlayerPrefs.SetFloat(key, value); }
	public static float LoadFloat (string key) { return PlayerPrefs.GetFloat(key); }
	
	public static void SaveVector2 (string key, Vector2 value) {
		// A key of "pos" writes "posX" and "posY", and LoadVector2 reads the same pair back.
		PlayerPrefs.SetFloat(key + "X", value.x);
		PlayerPrefs.SetFloat(key + "Y", value.y);
	}
	public static Vector2 LoadVector2 (string key) {
		return new Vector2(PlayerPrefs.GetFloat(key + "X"), PlayerPrefs.GetFloat(key + "Y"));
	}
	
	// The transform and everything under it.
	public static void ChangeLayer (Transform root, int layer) {
		root.gameObject.layer = layer;
		foreach(Transform child in root) ChangeLayer(child, layer);
	}
}

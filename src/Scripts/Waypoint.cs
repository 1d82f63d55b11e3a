/*
 * Each waypoint appends itself to the shared static array on Start, growing it by one.
 */
using UnityEngine;

[System.Serializable]
public class Waypoint : MonoBehaviour {
	
	public static Waypoint[] collection = new Waypoint[0];
	
	
	public virtual void Start () {
		System.Array.Resize(ref collection, collection.Length + 1);
		collection[collection.Length - 1] = this;
	}
}

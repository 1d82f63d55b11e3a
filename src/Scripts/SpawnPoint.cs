using UnityEngine;

[System.Serializable]
public class SpawnPoint : MonoBehaviour {
	
	public static SpawnPoint[] collection = new SpawnPoint[0];
	
	// The story screen on which a bot appears here.
	public int id;
	public bool inUse;
	
	
	public virtual void Start () {
		System.Array.Resize(ref collection, collection.Length + 1);
		collection[collection.Length - 1] = this;
	}
}

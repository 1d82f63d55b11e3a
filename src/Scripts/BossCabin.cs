using UnityEngine;

[System.Serializable]
public class BossCabin : MonoBehaviour {
	
	// A strong punch on the cabin.
	public virtual void Crack () {
		((Stickman)transform.root.GetComponent(typeof(Stickman))).life -= 0.1f;
	}
}

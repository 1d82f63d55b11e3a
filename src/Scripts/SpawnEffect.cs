/*
 * Opens a wormhole at the fighter's centre on its first frame, names the wormhole after this
 * object, then removes itself so it runs only once.
 */
using UnityEngine;

[System.Serializable]
public class SpawnEffect : MonoBehaviour {
	
	// A wormhole opens where the bot appears.
	public virtual void Start () {
		Stickman stickman = (Stickman)GetComponent(typeof(Stickman));
		GameObject hole = Effects.CreateWormhole((Vector2)stickman.center.position);
		((Wormhole)hole.GetComponent(typeof(Wormhole))).bodyName = name;
		Destroy(this);
	}
}

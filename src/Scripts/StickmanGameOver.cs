/*
 * On its first frame puts its fighter out with zero life and the "Dead" state.
 */
using UnityEngine;

[System.Serializable]
public class StickmanGameOver : MonoBehaviour {
	
	// The fighter is out.
	public virtual void Start () {
		Stickman stickman = (Stickman)GetComponent(typeof(Stickman));
		stickman.life = 0;
		stickman.state = "Dead";
	}
}

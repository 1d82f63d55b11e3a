/*
 * Spins earthBG about its Z axis at 0.8 degrees per second, independent of frame rate.
 */
using UnityEngine;

[System.Serializable]
public class LevelBattleRoomEffects : MonoBehaviour {

	public GameObject earthBG;

	public virtual void Start () {


	}
	
	public virtual void Update () {

		earthBG.transform.Rotate(new Vector3(0,0, 0.8f*Time.deltaTime));
	}
	
}

/*
 * Jump pad that launches a whole stickman. On contact, every direct child rigidbody of the
 * touching root has its velocity cleared, so incoming speed does not matter. Each then gets a
 * 30-unit impulse in a direction set by the pad's rotation.
 */
using UnityEngine;

[System.Serializable]
public class QuakeJumpPadTrigger : MonoBehaviour {
	
	private float sndTimer;
	
	private Effects effects;
	
	private string stickmanName;
	private float stickmanTimer;

	
	public virtual void Start () {
		sndTimer = Time.time;
		effects = (Effects)GameObject.Find("GameController").GetComponent(typeof(Effects));
		stickmanName = string.Empty;
		stickmanTimer = Time.time;
	}
	
	
	public virtual void Update () {
		// The remembered name is cleared every half second, so several limbs of one stickman
		// entering together cause one launch.
		if(Time.time > stickmanTimer) {
			stickmanName = string.Empty;
			stickmanTimer = Time.time + 0.5f;
		}
	}
	
	
	public virtual void OnTriggerEnter2D (Collider2D coll) {
		
		if(!stickmanName.Equals(coll.transform.root.gameObject.name)) {
			stickmanName = coll.transform.root.gameObject.name;
			var angle = 45.0f;
			// Direction is (sin, cos) of the pad's z angle minus 45 degrees: at rotation 0 it
			// points up-left, and at 90 it points up-right.
			ForcePlayer(coll.transform.root, new Vector2(Mathf.Sin((transform.eulerAngles.z - angle) * Mathf.Deg2Rad), Mathf.Cos((transform.eulerAngles.z - angle) * Mathf.Deg2Rad)), 30.0f);
		}
	}
	
	
	public virtual void ForcePlayer (Transform player, Vector2 vec, float force) {
		
		foreach(Transform child in player) {
			if(child.rigidbody2D) {
				child.rigidbody2D.velocity = Vector2.zero;
				child.rigidbody2D.AddForce(vec.normalized * force, ForceMode2D.Impulse);
			}
		}
		
		// Звук прыжка на батуте.
		if(Time.time > sndTimer) {
			Effects.PlaySound(effects.jumpPadSnd, new Vector2(0, 0), 0, Random.Range(0.99f, 1.01f), 1.0f * Globals.loudSound);
			sndTimer = Time.time + 0.3f;
		}
	}
}

/*
 * Holds one fighter's life, type and state, and keeps a static list of every fighter. Awake adds
 * the fighter to the list and DeleteFromCollection takes it out. Update turns a non-positive life
 * into "Dead" and keeps the shadow under the centre. Destroy and Explode both act at the centre
 * transform, so center must be set first.
 */
using UnityEngine;

[System.Serializable]
public class Stickman : MonoBehaviour {
	
	// Every fighter in the scene.
	public static Stickman[] collection = new Stickman[0];
	public static int botCount;
	
	public float life = 1;
	public string type = "";
	public string state = "Alive";
	public GameObject head;
	public Transform center;
	public Transform root;
	
	private GameObject shadow;
	
	
	public virtual void Awake () {
		// The array grows by one for each fighter, so a fighter stays listed from Awake until
		// DeleteFromCollection runs.
		System.Array.Resize(ref collection, collection.Length + 1);
		collection[collection.Length - 1] = this;
	}
	
	
	public virtual void Update () {
		// Nothing here sets the state back to "Alive" once it is "Dead".
		if(life <= 0) {
			life = 0;
			state = "Dead";
		}
		// The shadow stays on the floor under the fighter.
		if(shadow) shadow.transform.position = new Vector3(center.position.x, Globals.levelDN, 0);
	}
	
	
	public virtual void AddShadow () {
		shadow = Effects.CreateShadowSpot(Globals.effects.shadowSpot, new Vector2(center.position.x, Globals.levelDN));
	}
	
	
	public virtual void DeleteFromCollection () {
		UnityScript.Lang.Array rest = new UnityScript.Lang.Array();
		foreach(Stickman man in collection) {
			if(man != this) rest.Push(man);
		}
		// Every entry equal to this fighter is dropped and the rest keep their order.
		collection = rest.ToBuiltin(typeof(Stickman)) as Stickman[];
	}
	
	
	// The fighter leaves the arena through a wormhole.
	public virtual void Destroy () {
		Effects.CreateWormhole((Vector2)center.position);
		Object.Destroy(shadow);
		Object.Destroy(gameObject);
	}
	
	
	public virtual void Explode () {
		Effects.CreateExplosion((Vector2)center.position, 3, 3000, 0);
		Effects.PlaySound(Globals.effects.explosionSnd[Random.Range(0, Globals.effects.explosionSnd.Length)], (Vector2)center.position, 0, Random.Range(0.9f, 1.1f), 1);
		// Explode only zeroes life, and the next Update then marks the fighter "Dead".
		life = 0;
	}
	
	
	/// <summary>
	/// Only the children and their descendants are scaled, not root itself. A factor of 2 turns a
	/// head mass of 5 into 10.
	/// </summary>
	public virtual void SetMassFactor (Transform root, float factor) {
		foreach(Transform child in root) {
			if(child.rigidbody2D) child.rigidbody2D.mass *= factor;
			SetMassFactor(child, factor);
		}
	}
}

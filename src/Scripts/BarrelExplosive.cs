/*
 * Sets a barrel off once. Explode arms a timer, and the next Update after it runs out adds an
 * explosion force, plays a random explosion sound, spawns the explosion animation and destroys the
 * barrel.
 */
using UnityEngine;

[System.Serializable]
public class BarrelExplosive : MonoBehaviour {
	
	private bool exploding;
	private float timer;
	
	
	public virtual void Update () {
		if(exploding && Time.time > timer) {
			Vector2 pos = transform.position;
			// A force over 5000 sets off the barrels near it.
			Effects.CreateExplosion(pos, 3, 6000, 0.1f);
			Effects.PlaySound(Globals.effects.explosionSnd[Random.Range(0, Globals.effects.explosionSnd.Length)], pos, 0, Random.Range(0.9f, 1.1f), 1);
			Instantiate(Globals.effects.explosionAnim, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
	
	
	public virtual void Explode (float delay) {
		// Later calls keep the first timer, so the delay cannot be moved once set.
		if(exploding) return;
		exploding = true;
		timer = Time.time + delay;
	}
	
	
	// A hard hit sets it off, as it breaks a hydrant.
	public virtual void OnCollisionEnter2D (Collision2D coll) {
		Collider2D collider = coll.collider;
		// A hit from a hammer is judged by the speed of the body part that carries it, since the
		// hammer has no body of its own.
		if(coll.collider.gameObject.name.Equals("Hammer")) collider = coll.collider.transform.parent.collider2D;
		// Any hitting body faster than 5 units per second sets the barrel off with no delay.
		if(collider.rigidbody2D && Vector2.Distance(Vector2.zero, collider.rigidbody2D.velocity) > 5) Explode(0);
	}
}

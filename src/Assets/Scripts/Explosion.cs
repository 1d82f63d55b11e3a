/*
 * Collects every 2D collider that enters the blast trigger, then, once no new collider arrived
 * since the previous frame, damages each Stickman at a hit body's root, throws each physics body
 * away from the centre, and destroys the explosion object.
 */
using System;
using UnityEngine;

[Serializable]
public class Explosion : MonoBehaviour
{
	public float force;

	public float radius;

	public float damage;

	/// <summary>
	/// Grown by one element per new collider in OnTriggerEnter2D and read by Update.
	/// </summary>
	public Collider2D[] colliders = new Collider2D[0];

	private int oldColLength;

	private int frameCounter;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Also proceeds after more than two frames with no hits, so an empty blast still removes
		// itself.
		if (colliders.Length > 0 || frameCounter > 2)
		{
			// Acts only once the count matched last frame's count.
			if (colliders.Length == oldColLength)
			{
				for (int i = 0; i < colliders.Length; i++)
				{
					if (colliders[i] && colliders[i].rigidbody2D && !colliders[i].GetComponent(typeof(SoccerBall)))
					{
						if (colliders[i].transform.root.GetComponent(typeof(Stickman)))
						{
							((Stickman)colliders[i].transform.root.GetComponent(typeof(Stickman))).life -= Mathf.Lerp(damage, 0f, Vector2.Distance(colliders[i].transform.position, transform.position) / radius);
						}
						// Falls off with distance plus one, e.g. force 1000 at distance 3 gives
						// 250.
						float power = force / (Vector3.Distance(colliders[i].transform.position, transform.position) + 1f);
						// Cleared so the push replaces the body's prior motion.
						colliders[i].rigidbody2D.velocity = Vector2.zero;
						colliders[i].rigidbody2D.AddForce((Vector2)((colliders[i].transform.position - transform.position).normalized * power));
					}
				}
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		oldColLength = colliders.Length;
		frameCounter++;
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		// Only strong blasts set off barrels, each after a random delay.
		if (force > 5000f && coll.name.Equals("BarrelExplosive"))
		{
			((BarrelExplosive)coll.GetComponent(typeof(BarrelExplosive))).Explode(UnityEngine.Random.Range(0.05f, 0.22f));
		}
		if (coll.name.Equals("FireHydrant"))
		{
			((Hydrant)coll.GetComponent(typeof(Hydrant))).Break();
		}
		// Skips a collider already in the list.
		if (Array.IndexOf(colliders, coll) < 0)
		{
			Collider2D[] oldColliders = this.colliders;
			this.colliders = new Collider2D[oldColliders.Length + 1];
			for (int i = 0; i < oldColliders.Length; i++)
			{
				this.colliders[i] = oldColliders[i];
			}
			this.colliders[this.colliders.Length - 1] = coll;
		}
	}
}

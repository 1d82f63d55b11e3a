using System;
using UnityEngine;

[Serializable]
public class Explosion : MonoBehaviour
{
	public float force;

	public float radius;

	public float damage;

	public Collider2D[] colliders = new Collider2D[0];

	private int oldColLength;

	private int frameCounter;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (((Array)colliders).Length > 0 || frameCounter > 2)
		{
			if (((Array)colliders).Length == oldColLength)
			{
				Collider2D[] array = colliders;
				int i = 0;
				for (int length = array.Length; i < length; i++)
				{
					if ((bool)(UnityEngine.Object)array[i] && (bool)(UnityEngine.Object)array[i].rigidbody2D && !(bool)(UnityEngine.Object)array[i].GetComponent(typeof(SoccerBall)))
					{
						if ((bool)(UnityEngine.Object)array[i].transform.root.GetComponent(typeof(Stickman)))
						{
							((Stickman)array[i].transform.root.GetComponent(typeof(Stickman))).life -= Mathf.Lerp(damage, 0f, Vector2.Distance(array[i].transform.position, transform.position) / radius);
						}
						float power = force / (Vector3.Distance(array[i].transform.position, transform.position) + 1f);
						array[i].rigidbody2D.velocity = Vector2.zero;
						array[i].rigidbody2D.AddForce((Vector2)((array[i].transform.position - transform.position).normalized * power));
					}
				}
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		oldColLength = ((Array)colliders).Length;
		frameCounter++;
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if ((double)force > 5000.0 && ((UnityEngine.Object)coll).name.Equals("BarrelExplosive"))
		{
			((BarrelExplosive)coll.GetComponent(typeof(BarrelExplosive))).Explode(UnityEngine.Random.Range(0.05f, 0.22f));
		}
		if (((UnityEngine.Object)coll).name.Equals("FireHydrant"))
		{
			((Hydrant)coll.GetComponent(typeof(Hydrant))).Break();
		}
		if (!Boo.Lang.Runtime.RuntimeServices.op_Member(coll, colliders))
		{
			Collider2D[] oldColliders = this.colliders;
			this.colliders = new Collider2D[((Array)oldColliders).Length + 1];
			for (int i = 0; i < ((Array)oldColliders).Length; i++)
			{
				this.colliders[i] = oldColliders[i];
			}
			this.colliders[((Array)this.colliders).Length - 1] = coll;
		}
	}
}

/*
 * Spawns a fish just past one side of the level, then each frame swims it across with a bob and
 * tilt, releases bubbles at random intervals, and destroys it once it leaves a one-unit margin
 * around the level rectangle. The object named GameController must carry an Effects component
 * before Start runs.
 */
using System;
using UnityEngine;

[Serializable]
public class Fish : MonoBehaviour
{
	private float speed;

	private float scale;

	private int sign;

	private bool checkRect;

	private float bubbleTimer;

	private Effects effects;

	public int type;

	public virtual void Start()
	{
		effects = (Effects)GameObject.Find("GameController").GetComponent(typeof(Effects));
		sign = Sys.RandomSign();
		// With sign +1 the fish starts left of the level and swims right, because speed takes the
		// same sign.
		float x = (Mathf.Abs(Globals.levelRT) + 0.5f) * -sign;
		Vector3 position = transform.position;
		position.x = x;
		transform.position = position;

		switch (type)
		{
			// Covers type 0 and any unlisted value.
			default:
				scale = UnityEngine.Random.Range(0.95f, 1.1f);
				break;
			case 1:
				scale = UnityEngine.Random.Range(1.3f, 1.5f);
				break;
			case 2:
				scale = UnityEngine.Random.Range(1.4f, 1.6f);
				break;
			case 3:
				scale = UnityEngine.Random.Range(1.4f, 1.6f);
				break;
		}
		transform.localScale = new Vector3(scale, scale, 1f);
		speed = UnityEngine.Random.Range(0.4f, 0.7f) * sign;
		// Mirrors the sprite so it faces left when swimming left.
		if (sign < 0)
		{
			float flippedX = transform.localScale.x * -1;
			Vector3 localScale = transform.localScale;
			localScale.x = flippedX;
			transform.localScale = localScale;
		}
		// Stays false until the fish first enters the level, so the off-level spawn point does not
		// destroy it at once.
		checkRect = false;
		bubbleTimer = Time.time + 2f;
	}

	public virtual void Update()
	{
		float bob = Mathf.Sin(Time.time * speed * 5f) / 600f;
		// The sine is phase-shifted by 0.3 times the sign and scaled by it, so the tilt follows
		// the swim direction.
		float z = Mathf.Sin((Time.time + 0.3f * sign) * speed * 5f) * 2f * sign;
		transform.Translate(new Vector3(speed * Time.deltaTime, bob, 0f));
		Vector3 localEulerAngles = transform.localEulerAngles;
		localEulerAngles.z = z;
		transform.localEulerAngles = localEulerAngles;
		if (Time.time > bubbleTimer)
		{
			// The bound is re-rolled on each pass (1 or 2), so one or two bubbles appear.
			for (int i = 0; i < UnityEngine.Random.Range(1, 3); i++)
			{
				// Places the bubble half a unit ahead of the fish along its heading.
				Effects.CreateWaterBubble(effects.waterBubbleSpr, (Vector2)(transform.position + (Vector3)new Vector2(0.5f * sign, 0f)), UnityEngine.Random.Range(0.05f, 0.1f));
			}
			bubbleTimer = Time.time + UnityEngine.Random.Range(1.5f, 4f);
		}
		if (!checkRect && Sys.POverlap(new Vector2(transform.position.x, transform.position.y), Globals.levelRect))
		{
			checkRect = true;
		}
		float margin = 1f;
		// Destroys only after the fish has entered the level and then left the rectangle widened
		// by the margin on every side.
		if (!Sys.POverlap(new Vector2(transform.position.x, transform.position.y), new Rect(Globals.levelRect.x - margin, Globals.levelRect.y - margin, Globals.levelRect.width + margin * 2f, Globals.levelRect.height + margin * 2f)) && checkRect)
		{
			UnityEngine.Object.Destroy(gameObject);
			print(Globals.levelRect);
		}
	}
}

/*
 * Moves a bubble sprite upward with a small sideways wobble, fades it over its last 0.5 s, and
 * destroys it after its random 1–2 s life.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UpdateWaterBubble : MonoBehaviour {
	private float lifeTime;
	private float speed;
	
	public virtual void Start () {
		// lifeTime is an absolute time at which the bubble dies, not a duration.
		lifeTime = Time.time + UnityEngine.Random.Range(1.0f, 2.0f);
		speed = UnityEngine.Random.Range(2.0f, 4.0f);
	}
	
	public virtual void Update ()
	{
		// The rise is frame-rate independent at 2–4 units/s. The wobble offset per frame is at
		// most 0.01 and isn't scaled by deltaTime.
		transform.Translate(Mathf.Sin(Time.time * speed) / 100, speed * Time.deltaTime, 0);
		if (lifeTime - Time.time < 0.5f) {
			// Alpha equals the remaining time × 2. For example, 0.25 s left gives 0.5.
			float alphaValue = Mathf.Lerp(0, 1.0f, (lifeTime - Time.time) * 2);
			Color color = ((SpriteRenderer) GetComponent(typeof(SpriteRenderer))).color;
			color.a = alphaValue;
			((SpriteRenderer) GetComponent(typeof(SpriteRenderer))).color = color;
		}
		if (Time.time > lifeTime) {
			Destroy(gameObject);
		}
	}
}

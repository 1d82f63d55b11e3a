/*
 * Plays a short burst sticker. It grows from a random scale of 0.4–0.6 to 0.8–1.0 while fading
 * from opaque to clear over 0.8 s, then destroys itself.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UpdateSticker1 : MonoBehaviour {
	private float timer;
	private float startScale;
	private float endScale;
	private float fadeOutTime;
	private SpriteRenderer sr;
	
	public virtual void Start () {
		timer = Time.time;
		startScale = UnityEngine.Random.Range(0.4f, 0.6f);
		endScale = UnityEngine.Random.Range(0.8f, 1.0f);
		fadeOutTime = 0.8f;
		sr = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
	}
	
	public virtual void Update ()
	{
		// Scale and alpha share one fraction. For example, 0.4 s in, alpha is 0.5 and the scale is
		// halfway between its two random values.
		float scaleValue = Mathf.Lerp(startScale, endScale, (Time.time - timer) / fadeOutTime);
		float alphaValue = Mathf.Lerp(1.0f, 0, (Time.time - timer) / fadeOutTime);
		transform.localScale = new Vector2(scaleValue, scaleValue);
		Color color = sr.color;
		color.a = alphaValue;
		sr.color = color;
		if (Time.time - timer > fadeOutTime) {
			Destroy(gameObject);
		}
	}
}

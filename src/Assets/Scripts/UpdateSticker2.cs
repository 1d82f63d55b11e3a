/*
 * Plays a sticker that grows quickly and fades. Over the first 0.2 s its scale grows from a random
 * 0.2–0.4 to 1.5–1.8 while it fades in. It is destroyed once 1.1 s have passed since Start.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UpdateSticker2 : MonoBehaviour {
	private float timer;
	private float startScale;
	private float endScale;
	private float fadeInTime;
	private float onScreenTime;
	private float fadeOutTime;
	private SpriteRenderer sr;
	
	public virtual void Start () {
		timer = Time.time;
		startScale = UnityEngine.Random.Range(0.2f, 0.4f);
		endScale = UnityEngine.Random.Range(1.5f, 1.8f);
		fadeInTime = 0.2f;
		onScreenTime = 0.5f;
		fadeOutTime = 0.4f;
		sr = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
	}
	
	public virtual void Update ()
	{
		// The scale reaches endScale at 0.2 s and, because Lerp clamps, stays there.
		float scaleValue = Mathf.Lerp(startScale, endScale, (Time.time - timer) / fadeInTime);
		float alphaValue = Mathf.Lerp(0, 1.0f, (Time.time - timer) / fadeInTime);
		// Fade-in ends at 0.2 s, and this condition is true from 0.3 s on (0.3 / 0.2 = 1.5).
		if ((Time.time - timer) / fadeInTime > 1.0f + onScreenTime) {
			alphaValue = Mathf.Lerp(1.0f, 0, (Time.time - timer) / fadeOutTime - (1.0f + onScreenTime));
		}
		transform.localScale = new Vector2(scaleValue, scaleValue);
		Color color = sr.color;
		color.a = alphaValue;
		sr.color = color;
		if (Time.time - timer > fadeInTime + fadeOutTime + onScreenTime) {
			Destroy(gameObject);
		}
	}
}

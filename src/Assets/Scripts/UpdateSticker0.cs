/*
 * Animates a pop-in sticker and then removes it. Over the first 0.2 s it shrinks from scale 4 to 1
 * while fading in. It then holds fully visible until 0.7 s, fades out over 0.4 s, and is destroyed
 * after 1.1 s. Lerp clamps its fraction, so the scale stays at 1 after the fade-in.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UpdateSticker0 : MonoBehaviour {
	private float timer;
	private float scale;
	private float startScale;
	private float endScale;
	private float fadeInTime;
	private float onScreenTime;
	private float fadeOutTime;
	private SpriteRenderer sr;
	private bool fadeOutFlag;
	
	public virtual void Start () {
		// Start time, which every phase is measured from.
		timer = Time.time;
		startScale = 4.0f;
		scale = 1.0f;
		endScale = 0;
		fadeInTime = 0.2f;
		onScreenTime = 0.5f;
		fadeOutTime = 0.4f;
		sr = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
		fadeOutFlag = false;
	}
	
	public virtual void Update ()
	{
		float scaleValue = Mathf.Lerp(startScale, scale, (Time.time - timer) / fadeInTime);
		float alphaValue = Mathf.Lerp(0, 1.0f, (Time.time - timer) / fadeInTime);
		// Once past fade-in plus hold, fadeOutFlag stays set, and the alpha is measured from that
		// moment.
		if (Time.time - timer > fadeInTime + onScreenTime) {
			fadeOutFlag = true;
		}
		if (fadeOutFlag) {
			// For example, 0.9 s after start the fraction is (0.9 − 0.7) / 0.4 = 0.5, so alpha is
			// 0.5.
			alphaValue = Mathf.Lerp(1.0f, 0, (Time.time - timer - (fadeInTime + onScreenTime)) / fadeOutTime);
		}
		transform.localScale = new Vector2(scaleValue, scaleValue);
		Color color = sr.color;
		color.a = alphaValue;
		sr.color = color;
		if (Time.time - timer > fadeInTime + onScreenTime + fadeOutTime) {
			Destroy(gameObject);
		}
	}
}

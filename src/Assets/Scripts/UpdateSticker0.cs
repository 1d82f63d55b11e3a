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
	private bool flag;
	
	public virtual void Start () {
		timer = Time.time;
		startScale = 4.0f;
		scale = 1.0f;
		endScale = 0;
		fadeInTime = 0.2f;
		onScreenTime = 0.5f;
		fadeOutTime = 0.4f;
		sr = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
		flag = false;
	}
	
	public virtual void Update ()
	{
		float val;
		float alphaValue = Mathf.Lerp(startScale, scale, (Time.time - timer) / fadeInTime);
		val = Mathf.Lerp(0, 1.0f, (Time.time - timer) / fadeInTime);
		if (!(Time.time - timer <= fadeInTime + onScreenTime)) {
			flag = true;
		}
		if (flag) {
			val = Mathf.Lerp(1.0f, 0, (Time.time - timer - (fadeInTime + onScreenTime)) / fadeOutTime);
		}
		transform.localScale = new Vector2(alphaValue, alphaValue);
		alphaValue = val;
		Color color = sr.color;
		alphaValue = (color.a=alphaValue);
		sr.color = color;
		if (!(Time.time - timer <= fadeInTime + onScreenTime + fadeOutTime)) {
			Destroy(gameObject);
		}
	}
}

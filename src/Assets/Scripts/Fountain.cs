/*
 * Animates a water column whose rotating splash sprites and looping sound react to bodies standing
 * in its trigger, then fades it out and destroys it after its lifetime. While the column is
 * active, OnTriggerStay2D lifts bodies and pulls the column down toward them, and FixedUpdate
 * springs height, splash alpha and pitch back toward their start values. After lifeTime,
 * completeFlag stops both, and Update fades every sprite and the volume before destroying the
 * object. Start must run first, since it caches the renderers and start values used everywhere
 * else.
 */
using System;
using UnityEngine;

[Serializable]
public class Fountain : MonoBehaviour
{
	private Vector2 startScale;

	private float startAlpha;

	private float startTime;

	private SpriteRenderer splashesRtSprite;

	private SpriteRenderer splashesLfSprite;

	private SpriteRenderer splashesRt_2Sprite;

	private SpriteRenderer splashesLf_2Sprite;

	private SpriteRenderer groundSplashesSprite;

	private SpriteRenderer fountainSprite;

	private AudioSource audioSrc;

	private float soundVolume;

	/// <summary>
	/// Set once lifetime expires; FixedUpdate and OnTriggerStay2D do nothing afterwards, so they
	/// don't undo the fade.
	/// </summary>
	private bool completeFlag;

	public Transform fountain;

	public Transform splashesRt;

	public Transform splashesLf;

	public Transform splashesRt_2;

	public Transform splashesLf_2;

	public Transform groundSplashes;

	public float lifeTime;

	public virtual void Start()
	{
		splashesRtSprite = (SpriteRenderer)splashesRt.GetComponent(typeof(SpriteRenderer));
		splashesLfSprite = (SpriteRenderer)splashesLf.GetComponent(typeof(SpriteRenderer));
		splashesRt_2Sprite = (SpriteRenderer)splashesRt_2.GetComponent(typeof(SpriteRenderer));
		splashesLf_2Sprite = (SpriteRenderer)splashesLf_2.GetComponent(typeof(SpriteRenderer));
		groundSplashesSprite = (SpriteRenderer)groundSplashes.GetComponent(typeof(SpriteRenderer));
		fountainSprite = (SpriteRenderer)fountain.GetComponent(typeof(SpriteRenderer));
		startScale = (Vector2)fountain.localScale;
		startAlpha = splashesRtSprite.color.a;
		audioSrc = (AudioSource)GetComponent(typeof(AudioSource));
		completeFlag = false;
		startTime = Time.time;
		// Overrides any value set in the inspector.
		lifeTime = 10f;
	}

	public virtual void FixedUpdate()
	{
		if (!completeFlag)
		{
			// At two thirds of full height or more, splashes return to their start alpha; below
			// that they dim toward 0.2.
			if (fountain.localScale.y >= startScale.y / 1.5f)
			{
				// The t value is 20 times the fixed step, e.g. 0.4 with a 0.02 s step, so each
				// step closes 40% of the gap.
				float rtAlpha = Mathf.Lerp(splashesRtSprite.color.a, startAlpha, 20f * Time.fixedDeltaTime);
				Color rtColor = splashesRtSprite.color;
				rtColor.a = rtAlpha;
				splashesRtSprite.color = rtColor;
				float lfAlpha = Mathf.Lerp(splashesLfSprite.color.a, startAlpha, 20f * Time.fixedDeltaTime);
				Color lfColor = splashesLfSprite.color;
				lfColor.a = lfAlpha;
				splashesLfSprite.color = lfColor;
			}
			else
			{
				float rtAlpha = Mathf.Lerp(splashesRtSprite.color.a, 0.2f, 8f * Time.fixedDeltaTime);
				Color rtColor = splashesRtSprite.color;
				rtColor.a = rtAlpha;
				splashesRtSprite.color = rtColor;
				float lfAlpha = Mathf.Lerp(splashesLfSprite.color.a, 0.2f, 8f * Time.fixedDeltaTime);
				Color lfColor = splashesLfSprite.color;
				lfColor.a = lfAlpha;
				splashesLfSprite.color = lfColor;
			}
			// Restores the column toward its full height each step, countering the squeeze from
			// OnTriggerStay2D.
			float y = Mathf.Lerp(fountain.localScale.y, startScale.y, 10f * Time.fixedDeltaTime);
			Vector3 localScale = fountain.localScale;
			localScale.y = y;
			fountain.localScale = localScale;
			audioSrc.pitch = Mathf.Lerp(audioSrc.pitch, 1f, 10f * Time.fixedDeltaTime);
		}
	}

	public virtual void Update()
	{
		float rotation = 100f * Time.deltaTime;
		splashesRt.Rotate(new Vector3(0f, 0f, -rotation));
		splashesLf.Rotate(new Vector3(0f, 0f, rotation));
		splashesRt_2.Rotate(new Vector3(0f, 0f, -rotation));
		splashesLf_2.Rotate(new Vector3(0f, 0f, rotation));
		groundSplashes.Rotate(new Vector3(0f, 0f, rotation));
		if (Time.time > startTime + lifeTime)
		{
			completeFlag = true;
			// Also serves as the fade duration: destruction comes this many seconds after the
			// lifetime ends.
			float fadeSpeed = 2f;
			audioSrc.volume = Mathf.Lerp(audioSrc.volume, 0f, fadeSpeed * Time.deltaTime);
			float y = Mathf.Lerp(fountain.localScale.y, 0f, fadeSpeed * Time.deltaTime);
			Vector3 localScale = fountain.localScale;
			localScale.y = y;
			fountain.localScale = localScale;
			float rtAlpha = Mathf.Lerp(splashesRtSprite.color.a, 0f, fadeSpeed * Time.deltaTime);
			Color rtColor = splashesRtSprite.color;
			rtColor.a = rtAlpha;
			splashesRtSprite.color = rtColor;
			float lfAlpha = Mathf.Lerp(splashesLfSprite.color.a, 0f, fadeSpeed * Time.deltaTime);
			Color lfColor = splashesLfSprite.color;
			lfColor.a = lfAlpha;
			splashesLfSprite.color = lfColor;
			float rt2Alpha = Mathf.Lerp(splashesRt_2Sprite.color.a, 0f, fadeSpeed * Time.deltaTime);
			Color rt2Color = splashesRt_2Sprite.color;
			rt2Color.a = rt2Alpha;
			splashesRt_2Sprite.color = rt2Color;
			float lf2Alpha = Mathf.Lerp(splashesLf_2Sprite.color.a, 0f, fadeSpeed * Time.deltaTime);
			Color lf2Color = splashesLf_2Sprite.color;
			lf2Color.a = lf2Alpha;
			splashesLf_2Sprite.color = lf2Color;
			float groundAlpha = Mathf.Lerp(groundSplashesSprite.color.a, 0f, fadeSpeed * Time.deltaTime);
			Color groundColor = groundSplashesSprite.color;
			groundColor.a = groundAlpha;
			groundSplashesSprite.color = groundColor;
			// The column fades slightly faster than the splashes.
			float fountainAlpha = Mathf.Lerp(fountainSprite.color.a, 0f, (fadeSpeed + 1f) * Time.deltaTime);
			Color fountainColor = fountainSprite.color;
			fountainColor.a = fountainAlpha;
			fountainSprite.color = fountainColor;
			if (Time.time > startTime + lifeTime + fadeSpeed)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	public virtual void OnTriggerStay2D(Collider2D collider)
	{
		if (!completeFlag)
		{
			if (collider.rigidbody2D)
			{
				float upSpeed = 4f;
				Vector2 velocity = collider.rigidbody2D.velocity;
				// Only the vertical speed is replaced, so bodies keep their horizontal motion
				// while held up.
				velocity.y = upSpeed;
				collider.rigidbody2D.velocity = velocity;
			}
			// Measured before this frame's height change, so the pitch follows the previous
			// height; e.g. full height 3 and current height 1.5 give 0.5.
			float squeeze = Mathf.Abs(startScale.y - fountain.localScale.y) / startScale.y;
			// Targets twice the body's vertical distance from the fountain's origin, so a body low
			// in the stream squeezes the column down.
			float y = Mathf.Lerp(fountain.localScale.y, Mathf.Abs(collider.transform.position.y - transform.position.y) * 2f, 10f * Time.deltaTime);
			Vector3 localScale = fountain.localScale;
			localScale.y = y;
			fountain.localScale = localScale;
			// The column never grows taller than its starting height.
			if (fountain.localScale.y > startScale.y)
			{
				float maxY = startScale.y;
				Vector3 clampedScale = fountain.localScale;
				clampedScale.y = maxY;
				fountain.localScale = clampedScale;
			}
			// A squeeze of 0.5 raises the pitch target to 1.125.
			audioSrc.pitch = Mathf.Lerp(audioSrc.pitch, 1f + squeeze / 4f, 10f * Time.deltaTime);
		}
	}
}

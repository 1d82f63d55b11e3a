/*
 * Animates level decorations from elapsed time alone. Update spins the star and pulses two star
 * lights in step with one sine wave. It flickers both demon lights with a faster sine, and runs a
 * one-second jump-pad cycle shared by both pads. Every effect keeps each sprite's colour and
 * changes only its alpha. Start sets the speeds and alpha ranges.
 */
using UnityEngine;

[System.Serializable]
public class LevelQuakeEffects : MonoBehaviour {

	public GameObject star;
	private float starSpeedRotation;
	public SpriteRenderer starLight;
	private float starLightSpeedBlinking;
	private Vector2 starLightAlphaRange;
	public SpriteRenderer starLight2;
	private float starLight2SpeedBlinking;
	private Vector2 starLight2AlphaRange;
	public SpriteRenderer demonLight;
	public SpriteRenderer demon2Light;

	private float demonLightSpeedBlinking;

	public SpriteRenderer jumpPadRing;
	public SpriteRenderer jumpPad2Ring;
	public SpriteRenderer jumpPadLight;
	public SpriteRenderer jumpPad2Light;
	private float jumpPadLightSpeedBlinking;


	public virtual void Start () {

		starSpeedRotation = 2;
		starLightSpeedBlinking = 4;
		starLightAlphaRange = new Vector2(0.6f, 1);
		starLight2SpeedBlinking = 4;
		starLight2AlphaRange = new Vector2(0.8f, 1);
		demonLightSpeedBlinking = 25;
		jumpPadLightSpeedBlinking = 2;
	}
	
	public virtual void Update () {

		// Negative Z turns the star clockwise at 2 degrees per second.
		star.transform.Rotate(new Vector3(0, 0, Time.deltaTime*-starSpeedRotation));



		// Maps the sine to the range 0 to 1. At speed 4, one pulse lasts about 1.57 seconds.
		var starLightSineRunner = (Mathf.Sin(Time.time*starLightSpeedBlinking) + 1)/ 2;


		// The first light pulses between alpha 0.6 and 1, and the second, in phase with it,
		// between 0.8 and 1.
		var starLightAlpha = Mathf.Lerp(starLightAlphaRange.x, starLightAlphaRange.y, starLightSineRunner);
		
		var starLightColor = starLight.color;
			starLightColor.a = starLightAlpha;
		starLight.color = starLightColor;

		var starLight2Alpha = Mathf.Lerp(starLight2AlphaRange.x, starLight2AlphaRange.y, starLightSineRunner);
		
		var starLightColor2 = starLight2.color;
		starLightColor2.a = starLight2Alpha;
		starLight2.color = starLightColor2;



		// At speed 25, the demon lights cycle fully between 0 and 1 about every 0.25 seconds.
		var demonLightSineRunner = (Mathf.Sin(Time.time*demonLightSpeedBlinking)+1 ) / 2;

		var demonLightAlpha = demonLightSineRunner;
		var demonLightColor = demonLight.color;
		demonLightColor.a = demonLightAlpha;
		demonLight.color = demonLightColor;

		var demon2LightAlpha = demonLightSineRunner;
		var demon2LightColor = demon2Light.color;
		demon2LightColor.a = demon2LightAlpha;
		demon2Light.color = demon2LightColor;


		// Takes the fractional part of the time, which climbs from 0 to 1 once each second.
		var jumpPadLightSineRunner = Time.time - Mathf.Floor(Time.time);


		var jumpPadRingAlpha = 1f;
		// Lerp clamps its input, so the ring grows from scale 0 to 2 over the first half second
		// and then stays at 2.
		var jumpPadRingScalation = Mathf.Lerp(0, 2, jumpPadLightSineRunner*jumpPadLightSpeedBlinking);
		var jumpPadLightAlpha = 0f;

		// In the second half of each second, the ring is hidden and the pad light fades from 1 to
		// 0. At a runner value of 0.75, the light alpha is 0.5.
		if(jumpPadLightSineRunner >= 1f/jumpPadLightSpeedBlinking) {

			jumpPadLightAlpha = Mathf.Lerp(1, 0, (jumpPadLightSineRunner-0.5f)*jumpPadLightSpeedBlinking);
			jumpPadRingAlpha = 0;
		}

		var jumpPadLightColor = jumpPadLight.color;
		jumpPadLightColor.a = jumpPadLightAlpha;
		jumpPadLight.color = jumpPadLightColor;

		var jumpPad2LightColor = jumpPad2Light.color;
		jumpPad2LightColor.a = jumpPadLightAlpha;
		jumpPad2Light.color = jumpPad2LightColor;



		jumpPadRing.transform.localScale = new Vector2(jumpPadRingScalation, jumpPadRingScalation);
		jumpPad2Ring.transform.localScale = new Vector2(jumpPadRingScalation, jumpPadRingScalation);


		var jumpPadRingColor = jumpPadRing.color;
		jumpPadRingColor.a = jumpPadRingAlpha;
		jumpPadRing.color = jumpPadRingColor;

		var jumpPad2RingColor = jumpPad2Ring.color;
		jumpPad2RingColor.a = jumpPadRingAlpha;
		jumpPad2Ring.color = jumpPad2RingColor;
	}
	
}

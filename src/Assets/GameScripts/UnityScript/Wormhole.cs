/*
 * Animates a wormhole through three timed phases: it widens to maxSize over fadeTime, stays open
 * for waitTime, then shrinks, fades its three sprites and its sound, and destroys itself. Update
 * chains the phases through startFlag, waitFlag and endFlag, each set when the previous phase
 * ends. isOpen becomes true when the widening ends. Three child transforms spin every frame at
 * rates that double from one to the next.
 */
using System;

[Serializable]
public class Wormhole : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform wormhole0;
	public UnityEngine.Transform wormhole1;
	public UnityEngine.Transform wormhole2;

	private float rotationSpeed;
	private float startTime;
	private bool startFlag;
	private float endTime;
	private bool endFlag;
	private float waitTime;
	private bool waitFlag;
	private float fadeTime;

	private UnityEngine.SpriteRenderer wormholeSprite0;
	private UnityEngine.SpriteRenderer wormholeSprite1;
	private UnityEngine.SpriteRenderer wormholeSprite2;

	public float maxSize;

	public string bodyName;
	public bool isOpen;

	public virtual void Start ()
	{
		// Integer Range excludes the upper bound, giving a random starting angle from 0 to 358.
		var randf = UnityEngine.Random.Range (0, 359);
		var angles = wormhole0.localEulerAngles;
		angles.z = randf;
		wormhole0.localEulerAngles = angles;

		wormholeSprite0 = (UnityEngine.SpriteRenderer)wormhole0.GetComponent (typeof(UnityEngine.SpriteRenderer));
		wormholeSprite1 = (UnityEngine.SpriteRenderer)wormhole1.GetComponent (typeof(UnityEngine.SpriteRenderer));
		wormholeSprite2 = (UnityEngine.SpriteRenderer)wormhole2.GetComponent (typeof(UnityEngine.SpriteRenderer));
		rotationSpeed = -2f;
		startTime = UnityEngine.Time.time;
		waitTime = 0.6f;
		fadeTime = 0.2f;
		startFlag = true;
		waitFlag = false;
		endFlag = false;
		isOpen = false;

		// Picks one of the first three wormhole sounds, index 0 to 2.
		audio.clip = Globals.effects.wormholeSnd [UnityEngine.Random.Range (0, 3)];
		audio.Play ();
	}

	public virtual void Update ()
	{
		if (startFlag) {
			// Only x grows while y stays at maxSize; 0.1 s into a 0.2 s fade, x is maxSize / 2.
			transform.localScale = UnityEngine.Mathf.Lerp (0, maxSize, (UnityEngine.Time.time - startTime) / fadeTime) * UnityEngine.Vector2.right + maxSize * UnityEngine.Vector2.up;
			if ((UnityEngine.Time.time - startTime) / fadeTime > 1f) {
				startFlag = false;
				waitFlag = true;
				isOpen = true;
				// Turns waitTime from a duration into an absolute end time: opening at 5.2 s gives
				// 5.8 s.
				waitTime += UnityEngine.Time.time;
			}
		}

		if (waitFlag) {
			if (UnityEngine.Time.time - waitTime > 0) {
				endFlag = true;
				waitFlag = false;
				endTime = UnityEngine.Time.time;
			}
		}

		if (endFlag) {
			// Lerp clamps its ratio, so scale and alpha stop at zero until the object is
			// destroyed.
			transform.localScale = UnityEngine.Vector2.Lerp (new UnityEngine.Vector2 (maxSize, maxSize), UnityEngine.Vector2.zero, (UnityEngine.Time.time - endTime) / fadeTime);
			var alpha = UnityEngine.Mathf.Lerp (1f, 0, (UnityEngine.Time.time - endTime) / fadeTime);
			var color0 = wormholeSprite0.color;
			color0.a = alpha;
			wormholeSprite0.color = color0;
			var color1 = wormholeSprite1.color;
			color1.a = alpha;
			wormholeSprite1.color = color1;
			var color2 = wormholeSprite2.color;
			color2.a = alpha;
			wormholeSprite2.color = color2;
			audio.volume = UnityEngine.Mathf.Lerp (1f, 0, (UnityEngine.Time.time - endTime) / fadeTime);
			if ((UnityEngine.Time.time - endTime) / fadeTime > 1f) {
				UnityEngine.Object.Destroy (gameObject);
			}
		}
		// Rotation is per frame, not scaled by deltaTime: −2, −4 and −8 degrees each frame.
		wormhole0.Rotate (new UnityEngine.Vector3 (0, 0, rotationSpeed));
		wormhole1.Rotate (new UnityEngine.Vector3 (0, 0, rotationSpeed * 2f));
		wormhole2.Rotate (new UnityEngine.Vector3 (0, 0, rotationSpeed * 4f));
	}

	public virtual void Main ()
	{
	}
}

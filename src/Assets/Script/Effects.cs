/*
 * Holds sound clips and sprites assigned in the inspector, and offers static helpers that build
 * effect objects at runtime. These include explosion triggers, sound emitters, bubbles, fish,
 * shadows, wormholes, dust, blood, stickers and pain marks. Most helpers create a bare GameObject,
 * place it at the given 2D position with z zero, and add a renderer, collider or audio source.
 * Renderers get a sorting order that decides what draws over what. Each helper then attaches a
 * behaviour component that receives the remaining parameters. The helpers keep no state; only
 * CreateShadowSpot and CreateWormhole return the object they create.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Effects : MonoBehaviour
{

	public GameObject explosionAnim;
	public AudioClip weakKickSnd01;
	public AudioClip strongKickSnd01;
	public AudioClip[] weakKick;
	public AudioClip[] woodImpact;
	public AudioClip[] plasticImpact;
	public AudioClip[] plasticScrape;
	public AudioClip[] metalImpact;
	public AudioClip[] metalHardImpact;
	public AudioClip[] concreteImpact;
	public AudioClip[] soccerBallImpact;
	public AudioClip[] grassImpact;
	public AudioClip[] crackBone;
	public AudioClip[] battleCry;
	public AudioClip[] pain;
	public AudioClip[] block;
	public AudioClip[] headBell;
	public AudioClip[] gong;
	public AudioClip[] explosionSnd;
	public AudioClip[] underwaterBubblesSnd;
	public AudioClip jumpPadSnd;
	public AudioClip goalCrowdSnd;
	public AudioClip soccerWhistleSnd;
	public AudioClip botDeathSnd;
	public AudioClip medkitSnd;
	public AudioClip crackHydrant;
	public AudioClip[] buttonMenuSnd;
	public AudioClip[] wormholeSnd;
	public AudioClip[] puddleSnd;
	public AudioClip[] dirtImpactSnd;
	public Sprite woodDustSpr;
	public Sprite concreteDustSpr;
	public Sprite waterBubbleSpr;
	public Sprite[] fishSpr;
	public Sprite blockSpr;
	public Sprite bloodSpr;
	public Sprite stickerCrash;
	public Sprite stickerCrashBg;
	public Sprite stickerBlockSpr;
	public Sprite stickerHead;
	public Sprite stickerWaves;
	public Sprite stickerNokk;
	public Sprite shadowSpot;
	public Sprite painSpr;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public static void CreateExplosion(Vector2 pos, float radius, float force, float damage)
	{
		var expl = new GameObject();
		expl.name = "Explosion";
		// A new GameObject starts at the origin, so only x and y are overwritten and z stays zero.
		var position = expl.transform.position;
		position.x = pos.x;
		position.y = pos.y;
		expl.transform.position = position;
		// The collider is a trigger, so it reports overlaps without pushing bodies itself. The
		// radius is stored on both the collider and the Explosion component.
		expl.AddComponent(typeof(CircleCollider2D));
		((CircleCollider2D) expl.GetComponent(typeof(CircleCollider2D))).radius = radius;
		((CircleCollider2D) expl.GetComponent(typeof(CircleCollider2D))).isTrigger = true;
		expl.AddComponent(typeof(Explosion));
		Explosion scr_Explosion = (Explosion) expl.GetComponent(typeof(Explosion));
		scr_Explosion.force = force;
		scr_Explosion.radius = radius;
		scr_Explosion.damage = damage;
	}

	public static void CreatePunchExplosion(Vector2 pos, float radius, float force)
	{
		var expl = new GameObject();
		expl.name = "PunchExplosion";
		expl.transform.position = new Vector3(pos.x, pos.y, 0);
		expl.AddComponent(typeof(CircleCollider2D));
		((CircleCollider2D) expl.GetComponent(typeof(CircleCollider2D))).radius = radius;
		((CircleCollider2D) expl.GetComponent(typeof(CircleCollider2D))).isTrigger = true;
		// Unlike CreateExplosion, no damage or radius is passed to the PunchExplosion component;
		// only its force is set.
		expl.AddComponent(typeof(PunchExplosion));
		PunchExplosion scr_Explosion = (PunchExplosion) expl.GetComponent(typeof(PunchExplosion));
		scr_Explosion.force = force;
	}

	public static void PlaySound(AudioClip snd, Vector2 pos, float delay, float pitch, float vol)
	{
		var sndPlayer = new GameObject();
		sndPlayer.name = "SndSource";
		sndPlayer.transform.position = new Vector3(pos.x, pos.y, 0);
		sndPlayer.AddComponent(typeof(AudioSource));
		sndPlayer.AddComponent(typeof(UpdateSndSource));
		// Play is not called here. The clip, pitch and volume are only set on the source, and the
		// delay is handed to the UpdateSndSource component added alongside it.
		AudioSource source = (AudioSource) sndPlayer.GetComponent(typeof(AudioSource));
		source.pitch = pitch;
		source.volume = vol;
		source.clip = snd;
		UpdateSndSource updateSndSrc = (UpdateSndSource) sndPlayer.GetComponent(typeof(UpdateSndSource));
		updateSndSrc.delay = delay;
	}

	/// <summary>
	/// This is a coroutine, so it must be run through StartCoroutine on some MonoBehaviour. It
	/// yields once per frame until delay seconds of Time.time have passed, then logs a message and
	/// triggers the device vibration.
	/// </summary>
	public static IEnumerator Vibrate(float delay)
	{
		var timer = Time.time + delay;
		while (Time.time < timer) yield return null;
		print("vibration");
		Handheld.Vibrate();
	}

	public static void CreateWaterBubble(Sprite spr, Vector2 pos, float scale)
	{
		var waterBubble = new GameObject();
		waterBubble.transform.position = new Vector3(pos.x, pos.y, 0);
		waterBubble.name = "WaterBubble";
		waterBubble.AddComponent(typeof(SpriteRenderer));
		SpriteRenderer waterBubbleRenderer = (SpriteRenderer) waterBubble.GetComponent(typeof(SpriteRenderer));
		waterBubbleRenderer.sprite = spr;
		// Scale is uniform in x and y, and z stays 1.
		waterBubbleRenderer.transform.localScale = new Vector3(scale, scale, 1);
		waterBubbleRenderer.sortingOrder = 0;
		waterBubble.AddComponent(typeof(UpdateWaterBubble));
	}

	public static void CreateFish(Sprite spr, Vector2 pos, int type)
	{
		var fish = new GameObject();
		fish.transform.position = new Vector3(pos.x, pos.y, 0);
		fish.name = "Fish";
		fish.AddComponent(typeof(SpriteRenderer));
		SpriteRenderer fishRenderer = (SpriteRenderer) fish.GetComponent(typeof(SpriteRenderer));
		fishRenderer.sprite = spr;
		fishRenderer.sortingOrder = 0;
		fish.AddComponent(typeof(Fish));
		Fish fishScr = (Fish) fish.GetComponent(typeof(Fish));
		// type is passed unchanged to the Fish component.
		fishScr.type = type;
	}

	public static GameObject CreateShadowSpot(Sprite spr, Vector2 pos)
	{
		var shadow = new GameObject();
		shadow.transform.position = new Vector3(pos.x, pos.y, 0);
		var shadowScale = shadow.transform.localScale;
		// Squashing y to 0.3 flattens the sprite into an ellipse. It is drawn half-transparent
		// black at order 10 and returned so the caller can move or remove it.
		shadowScale.y = 0.3f;
		shadow.transform.localScale = shadowScale;
		shadow.name = "Shadow";
		shadow.AddComponent(typeof(SpriteRenderer));
		var shadowRenderer = (SpriteRenderer) shadow.GetComponent(typeof(SpriteRenderer));
		shadowRenderer.sprite = spr;
		shadowRenderer.color = new Color(0, 0, 0, 0.5f);
		shadowRenderer.sortingOrder = 10;
		return shadow;
	}

	public static GameObject CreateWormhole(Vector2 pos)
	{
		var hole = (GameObject) Instantiate(Globals.data.wormhole, Vector3.zero, Quaternion.identity);
		hole.transform.position = new Vector3(pos.x, pos.y, 0);
		var holeScale = hole.transform.localScale;
		// Width starts at zero, which collapses the prefab horizontally.
		holeScale.x = 0;
		hole.transform.localScale = holeScale;
		hole.name = "Wormhole";
		return hole;
	}

	public static void CreateBlockDust(Sprite spr, Vector2 pos)
	{
		var dustP = new GameObject();
		dustP.transform.position = new Vector3(pos.x, pos.y, 0);
		dustP.name = "BlockDustParticle";
		dustP.AddComponent(typeof(SpriteRenderer));
		SpriteRenderer dustPRenderer = (SpriteRenderer) dustP.GetComponent(typeof(SpriteRenderer));
		dustPRenderer.sprite = spr;
		// Order 97 places block dust just under blood (98), above general dust (50) and below
		// stickers (100). This dust reuses the UpdateBlood component.
		dustPRenderer.sortingOrder = 97;
		dustP.AddComponent(typeof(UpdateBlood));
	}

	public static void CreateSticker(Sprite spr, Vector2 pos, int type, float ang)
	{
		var sticker = new GameObject();
		sticker.transform.position = new Vector3(pos.x, pos.y, 0);
		sticker.name = "Sticker";
		var stickerAngles = sticker.transform.localEulerAngles;
		stickerAngles.z = ang;
		sticker.transform.localEulerAngles = stickerAngles;
		sticker.AddComponent(typeof(SpriteRenderer));
		SpriteRenderer stickerRenderer = (SpriteRenderer) sticker.GetComponent(typeof(SpriteRenderer));
		stickerRenderer.sprite = spr;
		stickerRenderer.sortingOrder = 100;
		// Type 2 is also drawn one step lower, at 99. Any type outside 0 to 2 behaves like type 0.
		switch (type)
		{
			case 0:
			{
				sticker.AddComponent(typeof(UpdateSticker0));
				break;
			}

			case 1:
			{
				sticker.AddComponent(typeof(UpdateSticker1));
				break;
			}

			case 2:
			{
				sticker.AddComponent(typeof(UpdateSticker2));
				stickerRenderer.sortingOrder = 99;
				break;
			}

			default:
			{
				sticker.AddComponent(typeof(UpdateSticker0));
				break;
			}
		}
	}

	public static void CreateBlood(Sprite spr, Vector2 pos)
	{
		var blood = new GameObject();
		blood.transform.position = new Vector3(pos.x, pos.y, 0);
		blood.name = "BloodParticle";
		blood.AddComponent(typeof(SpriteRenderer));
		SpriteRenderer bloodRenderer = (SpriteRenderer) blood.GetComponent(typeof(SpriteRenderer));
		bloodRenderer.sprite = spr;
		bloodRenderer.sortingOrder = 98;
		blood.AddComponent(typeof(UpdateBlood));
	}

	public static void CreateDust(Sprite spr, Color color, Vector2 pos, float force)
	{
		var dust = new GameObject();
		dust.transform.position = new Vector3(pos.x, pos.y, 0);
		dust.name = "DustParticle";
		dust.AddComponent(typeof(SpriteRenderer));
		SpriteRenderer dustRenderer = (SpriteRenderer) dust.GetComponent(typeof(SpriteRenderer));
		dustRenderer.sprite = spr;
		dustRenderer.sortingOrder = 50;
		dust.AddComponent(typeof(UpdateDustParticle));
		UpdateDustParticle dustScr = (UpdateDustParticle) dust.GetComponent(typeof(UpdateDustParticle));
		// force is clamped to 3 before a random scale of 2 to 4 times force is picked. It is then
		// multiplied by 8 and clamped to 1 to set the alpha range. For example, force 0.05 gives a
		// scale of 0.1 to 0.2 and an alpha of 0.267 to 0.4. Any force of 0.125 or more gives an
		// alpha of 0.667 to 1.
		if (force > 3) force = 3;
		dustScr.startScale = UnityEngine.Random.Range(force * 2, force * 4);
		force *= 8;
		if (force > 1) force = 1;
		dustScr.startAlpha = UnityEngine.Random.Range(force / 1.5f, force);
		dustScr.color = color;
	}

	public static void AddPainPoint(Sprite spr, Vector2 pos, GameObject parent)
	{
		var painPoint = new GameObject();
		painPoint.transform.position = new Vector3(pos.x, pos.y, 0);
		painPoint.transform.localScale = new Vector2(0.14f, 0.14f);
		painPoint.name = "PainPoint";
		// Setting parent keeps the world position just assigned, so the local positions below are
		// relative to the hit limb.
		painPoint.transform.parent = parent.transform;
		if (parent.name.Equals("Head"))
		{
			// For a head, the mark is re-centred on the head, enlarged by koef, turned to face the
			// hit point, and then pushed outward along its own up axis.
			var dir = new Vector2(pos.x - parent.transform.position.x, pos.y - parent.transform.position.y).normalized;
			painPoint.transform.localPosition = Vector2.zero;
			var koef = 1.5f;
			painPoint.transform.localScale = painPoint.transform.localScale * koef;
			// Vector2.Angle is unsigned (0 to 180), so the sign of the horizontal offset picks the
			// side. A hit to the right turns the mark clockwise (negative z). Mathf.Sign returns 1
			// for zero, so a hit straight below gives -180.
			var angle = Vector2.Angle(Vector2.up, dir) * -Mathf.Sign(pos.x - parent.transform.position.x);
			var euler = painPoint.transform.eulerAngles;
			euler.z = angle;
			painPoint.transform.eulerAngles = euler;
			// The mark moves 0.14 / 1.5, about 0.093, along its rotated up axis, from the head
			// centre toward the hit.
			painPoint.transform.Translate(new Vector3(0, 0.14f / koef, 0), Space.Self);
		}
		else
		{
			// On other limbs the mark stays on the centre line (local x 0), and local y is clamped
			// to -0.18..0.18. For example, a hit at local y 0.3 lands at 0.18.
			var localPos = painPoint.transform.localPosition;
			localPos.x = 0;
			painPoint.transform.localPosition = localPos;
			if (painPoint.transform.localPosition.y > 0.18f)
			{
				localPos = painPoint.transform.localPosition;
				localPos.y = 0.18f;
				painPoint.transform.localPosition = localPos;
			}
			if (painPoint.transform.localPosition.y < -0.18f)
			{
				localPos = painPoint.transform.localPosition;
				localPos.y = -0.18f;
				painPoint.transform.localPosition = localPos;
			}
		}
		painPoint.AddComponent(typeof(SpriteRenderer));
		var layer = (SpriteRenderer) painPoint.GetComponent(typeof(SpriteRenderer));
		layer.sprite = spr;
		// By default the mark is drawn two orders above the parent's sprite, so the parent must
		// have a SpriteRenderer.
		var orderInLayer = ((SpriteRenderer) parent.GetComponent(typeof(SpriteRenderer))).sortingOrder + 2;
		foreach (Transform elem in parent.transform)
		{
			// If the parent has a light overlay child, the mark takes that child's order instead;
			// with several, the last one found wins. The new mark is already a child here, but its
			// name never matches.
			if (elem.name.Equals("HandLight") || elem.name.Equals("LegLight") || elem.name.Equals("BodyLight"))
			{
				orderInLayer = ((SpriteRenderer) elem.GetComponent(typeof(SpriteRenderer))).sortingOrder;
			}
		}
		layer.sortingOrder = orderInLayer;
		painPoint.AddComponent(typeof(UpdatePainPoint));
	}

	public virtual void Main()
	{
	}
}

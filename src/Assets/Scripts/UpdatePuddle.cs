/*
 * Keeps a puddle sprite visible only when the camera is zoomed in, and spawns a splash effect when
 * something hits it fast enough. LateUpdate fades the sprite from the camera's orthographic size.
 * OnCollisionEnter2D measures the speed of the body that hit the puddle and passes it to Splash.
 * Splash sizes, fades and times the splash from that speed, plays one of three puddle sounds and
 * sets the shared cooldown. Because timer is static, one splash on any puddle mutes every puddle
 * for 0.1 s.
 */
using UnityEngine;

[System.Serializable]
public class UpdatePuddle : MonoBehaviour {
	private SpriteRenderer spr;
	private UpdateCamera cam;
	public GameObject splash;
	[System.NonSerialized]
	public static float timer;
	
	public virtual void Start () {
		spr = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
		cam = (UpdateCamera) Camera.main.GetComponent(typeof(UpdateCamera));
	}
	
	public virtual void LateUpdate () {
		// The sprite is fully opaque at size 2.5 and fully clear at 2.5 + maxFov, because Lerp
		// clamps its fraction. For example, with maxFov 5 and size 5 the fraction is 0.5, so alpha
		// is 0.5.
		float alphaValue = Mathf.Lerp(1.0f, 0.0f, (Camera.main.orthographicSize - 2.5f) / cam.maxFov); 
		Color color = spr.color;
		color.a = alphaValue;
		spr.color = color;
	}
	
	public virtual void OnCollisionEnter2D (Collision2D coll)
	{
		if (Time.time > UpdatePuddle.timer) {
			Collider2D collider2D = coll.collider;
			// A hammer's own velocity isn't used: the speed is read from the parent limb's
			// collider instead.
			if (coll.collider.gameObject.name.Equals("Hammer")) {
				collider2D = coll.collider.transform.parent.collider2D;
			}
			// Only impacts faster than 2 units/s make a splash, and that speed is passed on as the
			// force.
			if (collider2D.rigidbody2D && Mathf.Abs(Vector2.Distance(Vector2.zero, collider2D.rigidbody2D.velocity)) > 2.0f) {
				Splash(new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), Mathf.Abs(Vector2.Distance(Vector2.zero, collider2D.rigidbody2D.velocity)));
			}
		}
	}
	
	public virtual void Splash (Vector2 pos, float force)
	{
		GameObject obj = (GameObject) Object.Instantiate(splash, pos, Quaternion.identity);
		((AnimateAndDestroy) obj.GetComponent(typeof(AnimateAndDestroy))).freq = Mathf.Lerp(0.08f, 0.04f, force / 6.0f);
		float x;
		// Alpha runs from 0.1 to 0.6 and scale from 0.3 to 1.5 as force goes from 0 to 10, and
		// both are clamped above that. For example, force 5 gives alpha 0.35 and scale 0.9.
		float alphaValue = Mathf.Lerp(0.1f, 0.6f, force / 10.0f);
		Color color = ((SpriteRenderer) obj.GetComponent(typeof(SpriteRenderer))).color;
		color.a = alphaValue;
		((SpriteRenderer) obj.GetComponent(typeof(SpriteRenderer))).color = color;
		x = Mathf.Lerp(0.3f, 1.5f, force / 10.0f);
		obj.transform.localScale = new Vector3(x, x, 1);
		// The integer Random.Range excludes its upper bound, so the sound index is 0, 1 or 2.
		Effects.PlaySound(Globals.effects.puddleSnd[Random.Range(0, 3)], Vector2.zero, 0, Random.Range(0.9f, 1.1f), 9.0f);
		UpdatePuddle.timer = Time.time + 0.1f;
	}
}

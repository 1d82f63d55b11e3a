/*
 * Start gives the sprite a random direction at a speed of 1 to 2 and a life of 0.3 to 0.6 s;
 * Update moves it, fades its alpha to 0, then destroys it.
 */
using UnityEngine;

[System.Serializable]
public class UpdateBlood : MonoBehaviour {
	
	private Vector2 moveVector;
	private float lifeTime;
	private float timer;
	private SpriteRenderer sr;
	
	
	public virtual void Start () {
		moveVector = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized * Random.Range(1f, 2f);
		lifeTime = Random.Range(0.3f, 0.6f);
		timer = Time.time;
		sr = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
	}
	
	
	// Flies off, fades and is gone.
	public virtual void Update () {
		transform.Translate(moveVector * Time.deltaTime);
		Color srColor = sr.color; srColor.a = Mathf.Lerp(1, 0, (Time.time - timer) / lifeTime); sr.color = srColor;
		if(Time.time - timer > lifeTime) Destroy(gameObject);
	}
}

/*
 * Shows its frames one after another, one per freq seconds counted from Start, then destroys its
 * own object.
 */
using UnityEngine;

[System.Serializable]
public class AnimateAndDestroy : MonoBehaviour {
	
	public float freq = 0.05f;
	public Sprite[] frames;
	
	private SpriteRenderer spr;
	private float timer;
	
	
	public virtual void Start () {
		spr = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		timer = Time.time;
	}
	
	
	public virtual void Update () {
		// With freq 0.05, 0.12 s gives frame 2, and 16 frames end after 0.8 s.
		int frame = (int)((Time.time - timer) / freq);
		if(frame < frames.Length) spr.sprite = frames[frame];
		else Destroy(gameObject);
	}
}

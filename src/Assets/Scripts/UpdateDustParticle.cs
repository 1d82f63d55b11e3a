/*
 * A dust puff drifts in a random direction at one unit per second and spins 10 degrees per second.
 * It grows from startScale to a random end scale and fades from startAlpha to 0 over a random
 * 1.5–2 s lifetime. It is destroyed when that time ends or when it leaves every camera's view.
 */
using UnityEngine;

public class UpdateDustParticle : MonoBehaviour {
    public float startScale;
    public float startAlpha;
    public Color color;
    private Vector2 moveVector;
    private float lifeTime;
    private float timer;
    private float endScale;
    private SpriteRenderer sr;

	// Use this for initialization
	void Start () {
        // Normalising keeps the speed at one world unit per second in any direction.
        moveVector = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
        lifeTime = Random.Range(1.5f, 2f);
        endScale = Random.Range(1.8f, 2.6f);
        timer = Time.time;
        sr = (SpriteRenderer)this.GetComponent(typeof(SpriteRenderer));
        // color is given in 0–255 and scaled to 0–1; alpha is set in Update.
        sr.color = new Color(color.r / 255f, color.g / 255f, color.b / 255f);
	}
	
	// Update is called once per frame
	void Update () {
        float scale = Mathf.Lerp(startScale, endScale, (Time.time - timer) / lifeTime);
        float alpha = Mathf.Lerp(startAlpha, 0, (Time.time - timer) / lifeTime);
        this.transform.localScale = new Vector2(scale, scale);
        this.transform.Translate(moveVector * Time.deltaTime);
        this.transform.Rotate(new Vector3(0, 0, 10) * Time.deltaTime);
        Color srColor = sr.color; srColor.a = alpha; sr.color = srColor;
        if (Time.time - timer > lifeTime) { Destroy(this.gameObject); }
	}

    void OnBecameInvisible() { Destroy(this.gameObject); }
}

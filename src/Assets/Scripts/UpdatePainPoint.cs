/*
 * Shows a dark red mark at alpha 0.7 for 1.5 s, fades it to 0 over the next 0.5 s, and destroys it
 * after 2 s.
 */
using UnityEngine;

public class UpdatePainPoint : MonoBehaviour
{
    private float lifeTime;
    private float fadeTime;
    private float timer;
    private SpriteRenderer sr;

    // Use this for initialization
    void Start()
    {
        lifeTime = 2.0f;
        fadeTime = 0.5f;
        timer = Time.time;
        sr = (SpriteRenderer)this.GetComponent(typeof(SpriteRenderer));
        sr.color = new Color(150f / 256f, 10f / 256f, 10f / 256f);
    }

    // Update is called once per frame
    void Update()
    {
        // The ratio stays negative until 1.5 s, and Lerp clamps it, so alpha holds at 0.7; at 1.75
        // s the ratio is 0.5 and alpha is 0.35.
        float alpha = Mathf.Lerp(0.7f, 0f, (Time.time - timer - (lifeTime - fadeTime)) / (fadeTime / 1f));
        Color srColor = sr.color; srColor.a = alpha; sr.color = srColor;
        if ((Time.time - timer) > lifeTime)
            Destroy(this.gameObject);
    }

    void OnBecameInvisible() { }
}

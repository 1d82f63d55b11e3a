/*
 * Pulses a sprite's alpha around its starting value with a sine wave, multiplied by alphaScale.
 * After each full cycle the wave's speed and depth are rolled again, so the flicker keeps varying.
 */
using UnityEngine;

[System.Serializable]
public class UpdateHalo : MonoBehaviour {
    float startHaloAlpha;
    float speed, amplitude, wave, coof, timer;
    SpriteRenderer sr;

    public float alphaScale = 1;

    void Start() {
        sr = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
        startHaloAlpha = sr.color.a;
        speed = 2;
        amplitude = 0.03f;
        timer = Time.time + Random.Range(2f, 5f);
        coof = 3;
    }
    void Update() {
        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, (startHaloAlpha + Mathf.Sin(wave) * amplitude) * alphaScale);
        wave = wave + coof * Time.deltaTime;
        // Subtracting 2π keeps the phase small without a jump in the sine.
        if (wave > 2 * Mathf.PI) {
            wave = wave - (2 * Mathf.PI);
            coof = Random.Range(2f,4f);
            amplitude = Random.Range(0.02f,0.06f);
        }
    }
}

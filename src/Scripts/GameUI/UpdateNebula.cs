/*
 * Drifts a sprite: it spins at a random rate of up to 10 degrees per second in either direction
 * and sways around its start position by a small random sine offset on each axis.
 */
using UnityEngine;

[System.Serializable]
public class UpdateNebula : MonoBehaviour {
    public GameObject sun;
    float rSpeed;
    Vector3 startPos;
    Vector2 mSpeed;
    float amplitude, sinOffset;
    SpriteRenderer sr;
    void Start() {
        sr = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
        rSpeed = Random.Range(-10f, 10f);
        startPos = transform.position;
        mSpeed = new Vector2(Random.Range(0.2f, 0.8f), Random.Range(0.2f, 0.8f));
        amplitude = Random.Range(0.05f, 0.1f);
        sinOffset = Random.Range(0f, 100f);
    }
    void Update() {
        transform.Rotate(new Vector3(0, 0, rSpeed * Time.deltaTime));
        // Each axis has its own frequency but both share one phase offset, so the sprite traces a
        // curve rather than a line.
        transform.position = new Vector3(startPos.x + Mathf.Sin(Time.time * mSpeed.x + sinOffset) * amplitude, transform.position.y, transform.position.z);
        transform.position = new Vector3(transform.position.x, startPos.y + Mathf.Sin(Time.time * mSpeed.y + sinOffset) * amplitude, transform.position.z);
    }
}

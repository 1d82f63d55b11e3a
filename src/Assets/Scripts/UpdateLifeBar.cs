/*
 * Reads life from the Stickman on this object's root, which the bar treats as a 0..1 fraction. The
 * texture offset slides from -0.5 to 0.5 and the colour blends from red to startColor, so life 0.5
 * gives offset 0.
 */
using UnityEngine;

public class UpdateLifeBar : MonoBehaviour {

    public Color startColor;
    private Color endColor;
    private float alpha;
    private float health;
    private Stickman stickman;

	// Use this for initialization
	void Start () {
        alpha = 0.8f;
        endColor = new Vector4(1, 0, 0, alpha);
        stickman = (Stickman)this.transform.root.GetComponent(typeof(Stickman));
	}
	
	// Update is called once per frame
	void Update () {
        health = stickman.life;
        startColor.a = alpha;
        var offset = Mathf.Lerp(-0.5f, 0.5f, health);
        Vector2 textureOffset = renderer.material.mainTextureOffset; textureOffset.x = offset; renderer.material.mainTextureOffset = textureOffset;
        renderer.material.color = Color.Lerp(endColor, startColor, health);
        // Below 0.2 life, alpha pulses as |sin(8t)|, giving about 2.5 pulses per second.
        if (health < 0.2f) { var value = Mathf.Abs(Mathf.Sin(Time.time * 8f)); Color barColor = renderer.material.color; barColor.a = value; renderer.material.color = barColor; }
	}
}

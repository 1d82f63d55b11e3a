using UnityEngine;

public class UpdateCameraSprite : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void LateUpdate() {
        var height = Camera.main.orthographicSize * 2f;
        var width = height;
        Vector3 scale = this.transform.localScale; scale.x = width; this.transform.localScale = scale;
        var maxSize = height;
        scale = this.transform.localScale; scale.y = maxSize; this.transform.localScale = scale;
    }
}

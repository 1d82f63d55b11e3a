/*
 * Follows the first Stickman in targetsArr, easing the camera toward its center each frame. Once
 * that fighter passes x = 247.3, it restarts a real-time timer that speeds up the follow and zooms
 * toward a size of 2.5.
 */
using UnityEngine;

public class UpdateCameraStoryEnd : MonoBehaviour {

    public UnityScript.Lang.Array targetsArr;
    private float mulTimer;
    private bool mulFlag;

	// Use this for initialization
	void Start () {
        mulTimer = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
        Stickman[] targets = targetsArr.ToBuiltin(typeof(Stickman)) as Stickman[];
        var smooth = 10f;
        // mulFlag makes the timer restart only once.
        if (targets[0].center.position.x > 247.3f && !mulFlag) { mulTimer = Time.realtimeSinceStartup; mulFlag = true; }
        // Rises from 10 to 100 over one second of real time; before the threshold the timer is the
        // Start time.
        smooth = Mathf.Lerp(10f, 100f, (Time.realtimeSinceStartup - mulTimer) / 1f);
        // The factor grows as elapsed/2, so the size reaches 2.5 two seconds after the timer.
        Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 2.5f, (Time.realtimeSinceStartup - mulTimer) / 2f);
        Vector3 pos = this.transform.position; pos.x = Mathf.Lerp(this.transform.position.x, targets[0].center.position.x, Time.deltaTime * smooth); this.transform.position = pos;
        pos = this.transform.position; pos.y = Mathf.Lerp(this.transform.position.y, targets[0].center.position.y, Time.deltaTime * smooth); this.transform.position = pos;
	}
}

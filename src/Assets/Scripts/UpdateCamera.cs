/*
 * Keeps a 2D orthographic camera on fighters from Stickman.collection, each frame. When gameReady
 * is true, it centres on the midpoint of two heads and eases the size toward a value that covers
 * their separation. It then clamps the size between 2 and maxFov and shifts the camera back inside
 * levelLF..levelRT. In game mode 3, before gameReady, it instead follows player1 and zooms from
 * maxFov down to 2.5 as it nears nextPoint. The camReadyTime recorded there starts a two-second
 * slow zoom once gameReady turns true.
 */
using UnityEngine;

public class UpdateCamera : MonoBehaviour {
    /// <summary>
    /// Distance between the two tracked heads; only level 3 uses it, to widen the view.
    /// </summary>
    private float dist;//Дистанция между игроками (или одним игроком и серединой между противниками)
    /// <summary>
    /// Indices into Stickman.collection for the two tracked fighters.
    /// </summary>
    private int target1 = 0; 
    private int target2 = 1;
    private Stickman player1;
    /// <summary>
    /// Time.time from the last boss-wave frame; the slow zoom ends two seconds after it.
    /// </summary>
    private float camReadyTime;
    /// <summary>
    /// False selects the slow zoom rate (1) instead of the fast one (10).
    /// </summary>
    public bool camReady = false;
    public bool gameReady = false;
    /// <summary>
    /// prevPoint.x and nextPoint.x bound the span the boss-wave zoom is spread over.
    /// </summary>
    public Vector2 prevPoint;
    public Vector2 nextPoint;
    public float maxFov;

	// Use this for initialization
	void Start () {
        // Outside mode 3 both flags start true, so the boss-wave branch never runs and the fast
        // zoom applies from the first frame.
        if (Globals.gameMode != 3) { camReady = true; gameReady = true; }
        // Takes the first fighter named "Player1"; player1 stays null if none matches.
        foreach (Stickman obj in Stickman.collection) { if (obj.name.Equals("Player1")) { player1 = obj; break; } }
	}
	
	void FixedUpdate ()
    {
	}

    // Update is called once per frame
	void Update () {
        //scaling
        float screenRatio = (float)Screen.width / (float)Screen.height;
        // Chosen so the view's half-width (size times aspect) equals half the level width; for
        // example, width 40 on a 16:9 screen gives 20 / 1.778 ≈ 11.25.
        maxFov = (Globals.levelWidth / 2f) * (1f / screenRatio);
        // At least two fighters are needed because target2 is index 1.
        if (gameReady && Stickman.collection.Length > 1 && !Globals.gameOver) {
            //Позиционирование камеры
            //camera
            float centerX = (Stickman.collection[target1].head.transform.position.x + Stickman.collection[target2].head.transform.position.x) / 2f;//Расчет медианы
            // Position is a struct, so it is copied, edited and written back, which leaves z
            // untouched.
            Vector3 camPos = this.transform.position; camPos.x = centerX; this.transform.position = camPos;
            float centerY = (Stickman.collection[target1].head.transform.position.y + Stickman.collection[target2].head.transform.position.y) / 2f;//Расчет медианы
            camPos = this.transform.position; camPos.y = centerY; this.transform.position = camPos;
            this.dist = Vector2.Distance(new Vector2(Stickman.collection[target1].head.transform.position.x, Stickman.collection[target1].head.transform.position.y), new Vector2(Stickman.collection[target2].head.transform.position.x, Stickman.collection[target2].head.transform.position.y));//Расчет дистанции
            // The size is the larger of half the vertical gap + 1 and the full horizontal gap + 1;
            // heads at (0,0) and (6,2) give max(2, 7) = 7.
            var fovValue = (Mathf.Abs(Stickman.collection[target1].head.transform.position.y - Stickman.collection[target2].head.transform.position.y) / 2f + 1f);//Расчет FOV
            if (fovValue < Mathf.Abs(Stickman.collection[target1].head.transform.position.x - Stickman.collection[target2].head.transform.position.x) + 1f) fovValue = Mathf.Abs(Stickman.collection[target1].head.transform.position.x - Stickman.collection[target2].head.transform.position.x) + 1f;
            // On level 3 the same heads add dist/2 ≈ 3.16, giving about 10.16.
            if (Globals.levelNum == 3) { fovValue += this.dist / 2f; }
            if (!camReady)//Когда была нужна анимация начала игры, камера плавно отголяла
            {
                float interval = 2f;
                // A lerp factor of deltaTime closes about 1.7% of the gap per frame at 60 fps,
                // against about 17% with the factor of 10.
                camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, fovValue, 1f * Time.deltaTime);
                if (Time.time - camReadyTime > interval) { camReady = true; }
            }
            else camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, fovValue, 10f * Time.deltaTime);
            // The upper clamp runs last, so maxFov wins if it is below 2.
            if (camera.orthographicSize < 2f) camera.orthographicSize = 2f;
            if (camera.orthographicSize > maxFov) camera.orthographicSize = maxFov;
            //Двигаем камеру
            var camLeftEdge = camera.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
            var camRightEdge = camera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
            var camTopEdge = camera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
            var camBottomEdge = camera.ScreenToWorldPoint(new Vector3(0, 0, 0)).y;
            if (camLeftEdge < Globals.levelLF) { camPos = this.transform.position; camPos.x += Mathf.Abs(camLeftEdge - Globals.levelLF); this.transform.position = camPos; }     //Данный код выходит за экран карты чтобы не выводить не нужных объектов.
            if (camRightEdge > Globals.levelRT) { camPos = this.transform.position; camPos.x -= Mathf.Abs(camRightEdge - Globals.levelRT); this.transform.position = camPos; }
            //end camera
        }
        //camera boss wave
        if (Globals.gameMode==3 && !camReady && !gameReady && !Globals.gameOver)
        {
            if (player1) { Vector2 tempPoint = Vector2.Lerp(this.transform.position, player1.center.transform.position + new Vector3(0, 0), 4f * Time.deltaTime); tempPoint = Vector2.Lerp(this.transform.position, player1.center.transform.position, 10f * Time.deltaTime); Vector3 camPos = this.transform.position; camPos.x = tempPoint.x; this.transform.position = camPos; camPos = this.transform.position; camPos.y = tempPoint.y; this.transform.position = camPos; }
            var velocity = Vector2.Distance(Vector2.zero, player1.head.rigidbody2D.velocity);
            var distance = nextPoint.x - prevPoint.x;
            // The ratio is 1 at prevPoint (size maxFov) and 0 at nextPoint (size 2.5); with prev
            // 0, next 20 and the camera at 15, the ratio is 0.25. Mathf.Lerp clamps the ratio to
            // 0..1.
            camera.orthographicSize = Mathf.Lerp(maxFov, 2.5f, Mathf.Abs(nextPoint.x - this.transform.position.x) / distance);
            // Refreshed on every boss-wave frame, so the two-second slow zoom counts from the last
            // such frame.
            camReadyTime = Time.time;
            if (camera.orthographicSize < 2f) camera.orthographicSize = 2f;
            if (camera.orthographicSize > maxFov) camera.orthographicSize = maxFov;
            //Двигаем камеру
            var camLeftEdge = camera.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
            var camRightEdge = camera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
            var camTopEdge = camera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
            var camBottomEdge = camera.ScreenToWorldPoint(new Vector3(0, 0, 0)).y;
            if (camLeftEdge < Globals.levelLF) { Vector3 camPos = this.transform.position; camPos.x += Mathf.Abs(camLeftEdge - Globals.levelLF); this.transform.position = camPos; }     //Данный код выходит за экран карты чтобы не выводить не нужных объектов.
            if (camRightEdge > Globals.levelRT) { Vector3 camPos = this.transform.position; camPos.x -= Mathf.Abs(camRightEdge - Globals.levelRT); this.transform.position = camPos; }
            //end camera
        }
    }
}

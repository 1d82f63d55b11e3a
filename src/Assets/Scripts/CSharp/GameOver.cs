/*
 * Slows game time from 0.4 to a full stop over two seconds of real time, after disabling the menu
 * and collisions and playing a gong, then marks the game over and removes itself.
 */
using UnityEngine;

[System.Serializable]
public class GameOver : MonoBehaviour
{
    float timer;
    float startTimeScale;
    float fadeTime;
    Effects effects;

    public virtual void Start()
    {
        Globals.gameMenuEnabled = false;
        Globals.collisionsEnabled = false;
        timer = Time.realtimeSinceStartup;
        startTimeScale = 0.4f;
        fadeTime = 2.0f;
        effects = (Effects)GameObject.Find("GameController").GetComponent(typeof(Effects));
        Effects.PlaySound(effects.gong[0], Vector2.zero, 0, 1f, 1f);
    }

    public virtual void Update()
    {
        // Real time is used because scaled time slows with the fade; one second in, timeScale is
        // 0.2.
        Time.timeScale = UnityEngine.Mathf.Lerp(startTimeScale, 0, (Time.realtimeSinceStartup - timer) / fadeTime);
        if (((Time.realtimeSinceStartup - timer) / fadeTime) > 1)
        {
            Globals.gameOver = true;
            Time.timeScale = 0;
            // Removing the component stops Update, so this block runs once.
            Destroy((GameOver)GetComponent(typeof(GameOver)));
        }
    }

    public virtual void Main()
    {
    }

}

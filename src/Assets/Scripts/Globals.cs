/*
 * Keeps static game state that other scripts share: flags, mode and level, level bounds, button
 * defaults, the colour palette, and references to Data, Effects and StoryController. Awake resets
 * the flags and builds the palette and button defaults. Update refreshes wp, adds GameOver when
 * the mode's end condition holds, and derives loudSound from camera zoom. RestartGame resets the
 * statics and reloads the current scene; ClearGame does a lighter reset.
 */
using UnityEngine;

[System.Serializable]
public class Globals : MonoBehaviour {

  [System.NonSerialized]
  public static bool paused;
  [System.NonSerialized]
  public static bool gameMenuEnabled;
  [System.NonSerialized]
  public static bool collisionsEnabled;
  [System.NonSerialized]
  public static bool gameOver;
  
  [System.NonSerialized]
  public static int gameMode;
  [System.NonSerialized]
  public static int difficulty;
  [System.NonSerialized]
  public static int levelNum;
  [System.NonSerialized]
  public static int botsNum;
  [System.NonSerialized]
  public static bool newGame;
  [System.NonSerialized]
  public static Color[] colorList;
  [System.NonSerialized]
  public static string levelName;
  
  [System.NonSerialized]
  public static float alphaButtons;
  
  [System.NonSerialized]
  public static int maxPvPLevels;
  
  [System.NonSerialized]
  public static Vector3 wp;
  [System.NonSerialized]
  public static GameObject player1;
  [System.NonSerialized]
  public static GameObject player2;
  
  [System.NonSerialized]
  public static LayerMask aiCastFilter;
  
  [System.NonSerialized]
  public static float levelLF;
  [System.NonSerialized]
  public static float levelRT;
  [System.NonSerialized]
  public static float levelUP;
  [System.NonSerialized]
  public static float levelDN;
  [System.NonSerialized]
  public static float levelWidth;
  [System.NonSerialized]
  public static float levelHeight;
  [System.NonSerialized]
  public static Rect levelRect;
  
  [System.NonSerialized]
  public static float maxOrthoSize;

  // Control type 2 and 3 button default positions
  [System.NonSerialized]
  public static Vector2[] defaultCT2BtnPosP1;
  [System.NonSerialized]
  public static Vector2[] defaultCT2BtnPosP2;
  [System.NonSerialized]
  public static float defaultCT2BtnSizeP1;
  [System.NonSerialized]
  public static float defaultCT2BtnSizeP2;
  [System.NonSerialized]
  public static Vector2 defaultCT3BtnPosP1;
  [System.NonSerialized]
  public static Vector2 defaultCT3BtnPosP2;
  
  [System.NonSerialized]
  public static int defaultColorP1;
  [System.NonSerialized]
  public static int defaultColorP2;
  [System.NonSerialized]
  public static float loudSound;
  
  [System.NonSerialized]
  public static float timeStepCorrection;
  [System.NonSerialized]
  public static float controlForce;
  
  [System.NonSerialized]
  public static Effects effects;
  [System.NonSerialized]
  public static int test;
  [System.NonSerialized]
  public static Data data;
  
  [System.NonSerialized]
  public static StoryController storyController;
  
  public virtual void Awake () {
    paused = false;
    gameMenuEnabled = true;
    collisionsEnabled = true;
    gameOver = false;
    Time.timeScale = 1.0f;
    alphaButtons = 0.5f;
    
    colorList = new Color[12];
    for (int j = 0; j < colorList.Length; j++) colorList[j] = Color.Lerp(Color.red,Color.green, j/11.0f);
    // Palette by index: 0 white, 1 grey, 2 red, 3 orange, 4 yellow, 5 green, 6 dark green, 7 cyan,
    // 8 sky blue, 9 pale blue, 10 purple, 11 black.
    colorList[0] = new Color(1,1,1,1);
    colorList[1] = new Color(0.5f,0.5f,0.5f,1);
    colorList[2] = new Color(1,0,0,1);
    colorList[3] = new Color(1,0.5f,0,1);
    colorList[4] = new Color(1,1,0,1);
    colorList[5] = new Color(0,1,0,1);
    colorList[6] = new Color(0,0.7f,0.25f,1);
    colorList[7] = new Color(0,1,1,1);
    colorList[8] = new Color(0,0.8f,1,1);
    colorList[9] = new Color(0.5f,0.5f,1,1);
    colorList[10] = new Color(0.7f,0,1,1);
    colorList[11] = new Color(0,0,0,1);
    
    controlForce = 262.5f;
    
    // Control type 2 and 3 button default positions: in the lower part of the screen, where GameUI keeps them
    float b = 128 * (Screen.height / 1280f);
    // b is 128 pixels scaled to a 1280-high screen. At 720 high, b is 72, which puts player 1's
    // buttons at (0,648), (108,648), (W-72,648) and (W-72,540).
    defaultCT2BtnPosP1 = new Vector2[] { new Vector2(0, Screen.height - b), new Vector2(b * 1.5f, Screen.height - b), new Vector2(Screen.width - b, Screen.height - b), new Vector2(Screen.width - b, Screen.height - b * 2.5f) };
    // Clone gives player 2 its own array, so editing one player's positions leaves the other's
    // alone.
    defaultCT2BtnPosP2 = (Vector2[])defaultCT2BtnPosP1.Clone();
    defaultCT2BtnSizeP1 = defaultCT2BtnSizeP2 = 1;
    defaultCT3BtnPosP1 = defaultCT3BtnPosP2 = new Vector2(Screen.width / 2f - b / 2, Screen.height - b * 2);
    
    // Init Static Classes
    data = (Data)GameObject.Find("GameController").GetComponent(typeof(Data));
    // As with data, the scene needs a GameObject named GameController; otherwise Find returns null
    // and this line throws.
    effects = (Effects)GameObject.Find("GameController").GetComponent(typeof(Effects));
  } 
  
  public virtual void Update () {
    // The world position of the screen's bottom-left corner, refreshed every frame.
    wp = Camera.main.ScreenToWorldPoint(Vector3.zero);
    
    // oldPlayerIsDead becomes true if any Player is dead; newPlayerIsDead stays true unless some
    // Bot is alive.
    bool oldPlayerIsDead = false;
    bool newPlayerIsDead = true;
    if (gameMode != 3 && Stickman.collection.Length > 0) {
      foreach (Stickman obj in Stickman.collection) {
        if (obj.type.Equals("Player") && obj.state.Equals("Dead")) oldPlayerIsDead = true;
        if (obj.type.Equals("Bot") && obj.state.Equals("Alive")) newPlayerIsDead = false;
      }
      // Mode 2 ends only on a player's death, while other modes also end when no bot is alive.
      // Mode 3 and an empty collection skip the check. The component and gameOver checks add
      // GameOver only once.
      if (gameMode == 2) {
        if (oldPlayerIsDead && !GetComponent<GameOver>() && !gameOver) gameObject.AddComponent<GameOver>();
      }
      else {
        if (newPlayerIsDead || oldPlayerIsDead) { 
          if (!GetComponent<GameOver>() && !gameOver) { gameObject.AddComponent<GameOver>(); print("GameOver Added"); }
        }
      }
    }
    
    // Loud Sounds
    loudSound = Mathf.Lerp(1.0f, 0.2f, Camera.main.orthographicSize/maxOrthoSize);
  } 
  
  // Restarts current game by destroying all objects in scene and reloading level
  public static void RestartGame() {
    foreach (Stickman obj in Stickman.collection) obj.life = 1.0f;
    // The Helper object's LoadParameters records the current mode, difficulty, level and bot
    // count.
    GameObject helper = new GameObject();
    helper.name = "Helper";
    helper.AddComponent<LoadParameters>();
    LoadParameters hlp = (LoadParameters)helper.GetComponent(typeof(LoadParameters));
    hlp.gameMode = gameMode;
    hlp.difficulty = difficulty;
    hlp.level = levelNum;
    hlp.botsNum = botsNum;

    // Replaces ControlsUI on GameController with a fresh component.
    Destroy((ControlsUI)GameObject.Find("GameController").GetComponent(typeof(ControlsUI)));
    GameObject.Find("GameController").AddComponent<ControlsUI>();
    
    paused = false;
    gameMenuEnabled = true;
    collisionsEnabled = true;
    gameOver = false;
    
    // The static collections are emptied before the scene reloads.
    Stickman.collection = new Stickman[0];
    Waypoint.collection = new Waypoint[0];
    SpawnPoint.collection = new SpawnPoint[0];
    
    Time.timeScale = 1;
    Application.LoadLevel(Application.loadedLevel);
  }
  
  public static void ClearGame() {
    // Restores lives, empties the Stickman and Waypoint collections and resets the time scale,
    // without reloading the scene.
    foreach (Stickman obj in Stickman.collection) obj.life = 1.0f;
    Stickman.collection = new Stickman[0];
    Waypoint.collection = new Waypoint[0];
    Time.timeScale = 1;
  }
}

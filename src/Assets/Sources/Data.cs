/*
 * Holds texture and prefab references as public fields on a MonoBehaviour, so they can be filled
 * in on a scene object and read from other code. StoryController reads the prefab fields of the
 * same names through Globals.data when it spawns bots, the boss, med kits and the boss health
 * regenerator. There is no logic here: Main is empty, and nothing in this class sets or checks a
 * field, so any field left unassigned stays null until some reader uses it.
 */
using UnityEngine;

[System.Serializable]
public class Data : MonoBehaviour
{
	//GUI sources -----------------------------------------------
	public Texture texLayout;

	public Texture texPausedMirror;
	public Texture texPausedNormal;

	public Texture texAreYoySure;

	public Texture texGameLogo;

	public Texture texYouWin;
	public Texture texYouLose;
	public Texture texRoundEnded;
	public Texture texRoundEndedLine;
	public Texture texTapToNextRound;
	public Texture texTapToRestart;

	public Texture texSizeText;

	public Texture texEnemies;
	public Texture texDifficulty;

	public Texture btnArcade;
	public Texture btnStory;
	public Texture btnDuel;

	public Texture btnContinue;
	public Texture btnNewGame;

	public Texture btnHard;
	public Texture btnMedium;
	public Texture btnEasy;

	public Texture btnPvP;
	public Texture btnCoop;

	public Texture btn1;
	public Texture btn2;
	public Texture btn3;
	public Texture btn4;

	public Texture btn1Player;
	public Texture btn2Players;

	public Texture btnExit;

	public Texture btnMatrix;
	public Texture btnCube;
	public Texture btnPacMan;
	public Texture btnStreet;
	public Texture btnQuake;
	public Texture btnBattleRoom;
	public Texture btnUnderwater;
	public Texture btnSoccer;
	public Texture btnCircle;

	public Texture btnSoundOnIcon;
	public Texture btnSoundOffIcon;

	public Texture btnVibroOnIcon;
	public Texture btnVibroOffIcon;

	public Texture btnBack;
	public Texture btnControls;
	public Texture btnSettings;
	public Texture btnColor;

	public Texture btnType1;
	public Texture btnType2;
	public Texture btnType3;

	public Texture btnChange;
	public Texture btnMainMenu;
	public Texture btnResume;
	public Texture btnDefault;
	public Texture btnYes;
	public Texture btnNo;
	public Texture btnTriRt;
	public Texture btnTriLf;

	public Texture btnCS;
	public Texture btnCSBG;
	public Texture btnCSFG;

	public Texture btnLfChange;
	public Texture btnRtChange;
	public Texture btnDnChange;
	public Texture btnUpChange;
	public Texture btnMarkChange;

	public Texture trackbarBGNormal;
	public Texture trackbarBGHover;
	public Texture trackbarPointNormal;
	public Texture trackbarPointHover;

	public Texture texAnimControlType1Demo;
	public Texture texAnimControlType2Demo;
	public Texture texAnimControlType3Demo;

	public Texture texJoyBG;
	public Texture texJoyBtn;

	public Texture btnLf;
	public Texture btnRt;
	public Texture btnDn;
	public Texture btnUp;
	public Texture texMarkBG;

	//Prefabs ---------------------------------------------------
	public GameObject	stickman;
	/// <summary>
	/// CreateBoss instantiates this for the boss, and unlike a regular bot it does not look up Head
	/// and Center children on the clone.
	/// </summary>
	public GameObject	stickmanExo;
	public GameObject	wormhole;

	/// <summary>
	/// Spawned by CreateMedKit at the last removed bot's position when the player's life is below
	/// 1.
	/// </summary>
	public GameObject	medkit;
	public GameObject   waterSplash;

	public GameObject garbageElement;
	/// <summary>
	/// CreateBoss instantiates this at the boss's position, so the prefab needs a HealthRegenerator
	/// component: the result of GetComponent is cast and written to at once.
	/// </summary>
	public GameObject healthRegenerator;
	//Main ------------------------------------------------------
	public virtual void Main(){

	}
}

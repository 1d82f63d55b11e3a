/*
 * Draws an immediate-mode menu for the start, story, duel setup and settings screens, and turns
 * clicks into game parameters and scene loads. OnGUI draws only the screen that menuState selects
 * and records any click as a numeric code in menuBtn. Update then acts on that code, changes
 * menuState, writes the choices into the shared LoadParameters object, and finally resets the code
 * and the three changed flags. Moving forward pushes the screen being left onto
 * parameters.menuTree, and the shared back code pops it. The one-player duel path therefore runs
 * duel, level choice, enemy count, difficulty and then the scene load.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour {
	Vector2 btnSize512; // обычная кнопка
	Vector2 btnSize256; // маленькая кнопка
	Vector2 btnSize128; // иконка
	Vector2 btnOffset;
	/// <summary>
	/// Scale factor that only btnSize512 uses; the 256 and 128 sizes ignore it.
	/// </summary>
	float btnScale;
	
	/// <summary>
	/// Click code set by OnGUI and consumed by the next Update: 1 to 4 leave the main screen, 11/12
	/// story, 21/22 duel, 31/32 settings toggles, 42 quit, 1001 to 1009 level, 2001 to 2003
	/// difficulty, 3001 to 3004 enemy count, and back for every Back or No button.
	/// </summary>
	int menuBtn;
	int menuState; // 0 - main; 1 - story; 2 - duel; 3 - settings; 4 - exit; 100 - level choice; 200 - difficulty choice; 300 - enemies count
	/// <summary>
	/// Set in OnGUI together with a level, difficulty or enemy code so that Update advances to the
	/// next step after storing the value; cleared at the end of every Update.
	/// </summary>
	bool levelChanged, difficultyChanged, enemiesChanged;
	/// <summary>
	/// Holds the menu back stack (menuTree with menuTreePosition) and the chosen level, game mode,
	/// difficulty and bot count.
	/// </summary>
	LoadParameters parameters;
	/// <summary>
	/// Button code shared by every Back and No button; its value only has to differ from all other
	/// codes.
	/// </summary>
	int back;
	
	void Start() {
		back = 900999;
		btnScale = 0.8f;
		// Sizes are relative to a 1280-pixel-high layout. At Screen.height 640 the scale is 0.5,
		// so the wide button is 512*0.5*0.8 = 204.8 by 128*0.5*0.8 = 51.2 pixels.
		btnSize512 = new Vector2(512*(Screen.height/1280f)*btnScale, 128*(Screen.height/1280f)*btnScale);
		btnSize256 = new Vector2(256*(Screen.height/1280f), 128*(Screen.height/1280f));
		btnSize128 = new Vector2(128*(Screen.height/1280f), 128*(Screen.height/1280f));
		// Moves every menu element 80 reference pixels up; the x shift is zero.
		btnOffset = new Vector2(0*(Screen.height/1280f), -80*(Screen.height/1280f));
		menuBtn = 0;
		menuState = 0;
		// Requires a scene object named Helper with a LoadParameters component; without one, Find
		// returns null and this line throws.
		parameters = (LoadParameters)GameObject.Find("Helper").GetComponent(typeof(LoadParameters));
	}
	
	
	/// <summary>
	/// Unity may call OnGUI several times per frame, so buttons here only record a code and all
	/// state changes wait for Update.
	/// </summary>
	void OnGUI() {
		// Same reference scale as in Start, recomputed on each call so that texture sizes follow
		// the current height. The logo is drawn at 1.4 times its texture size, centred, 10 scaled
		// pixels from the top.
		float scale = Screen.height/1280f;
		
		// Логотип игры
		GUI.DrawTexture(new Rect(Screen.width/2f - Globals.data.texGameLogo.width*1.4f*scale/2f, 10*scale,
								 Globals.data.texGameLogo.width*1.4f*scale, Globals.data.texGameLogo.height*1.4f*scale), 
								 Globals.data.texGameLogo, ScaleMode.ScaleToFit);
				
		if (menuState == 0) { // основное меню
			// Rows stack up from the bottom, and row k has its top at Screen.height - k*height +
			// offset.y. At height 1280 the button is 102.4 high, so row 4 starts at 1280 - 409.6 -
			// 80 = 790.4 and row 1 starts at 1097.6.
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*4 + btnOffset.y, 
									   btnSize512.x, btnSize512.y), "btnStory", Globals.data.btnStory)) 
				menuBtn = 1;
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*3 + btnOffset.y, 
									   btnSize512.x, btnSize512.y), "btnDuel", Globals.data.btnDuel)) 
				menuBtn = 2;
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*2 + btnOffset.y, 
									   btnSize512.x, btnSize512.y), "btnSettings", Globals.data.btnSettings)) 
				menuBtn = 3;
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, 
									   btnSize512.x, btnSize512.y), "btnExit", Globals.data.btnExit)) 
				menuBtn = 4;
		}
		
		if (menuState == 1) { // story
			// Row 2 stays empty here, so Back sits in the bottom row as it does on every screen.
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*4 + btnOffset.y, 
									   btnSize512.x, btnSize512.y), "btnContinue", Globals.data.btnContinue)) 
				menuBtn = 11;
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*3 + btnOffset.y, 
									   btnSize512.x, btnSize512.y), "btnNewGame", Globals.data.btnNewGame)) 
				menuBtn = 12;
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, 
									   btnSize512.x, btnSize512.y), "btnBack0From1", Globals.data.btnBack)) 
				menuBtn = back;
		}
		
		if (menuState == 2) { // duel
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*4 + btnOffset.y, 
									   btnSize512.x, btnSize512.y), "btn1Player", Globals.data.btn1Player)) 
				menuBtn = 21;
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*3 + btnOffset.y, 
									   btnSize512.x, btnSize512.y), "btn2Players", Globals.data.btn2Players)) 
				menuBtn = 22;
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, 
									   btnSize512.x, btnSize512.y), "btnBack0From2", Globals.data.btnBack)) 
				menuBtn = back;
		}
		
		if (menuState == 100) { // level choice
			// Nine level buttons fill rows 11 down to 3, with row 2 empty. Codes run from 1009 at
			// the top to 1001, and Update maps each one to its code minus 1000.
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*11 + btnOffset.y, btnSize512.x, btnSize512.y), 
							   "btnCircle", Globals.data.btnCircle)) {
				menuBtn = 1009;
				levelChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*10 + btnOffset.y, btnSize512.x, btnSize512.y), 
							   "btnSoccer", Globals.data.btnSoccer)) {
				menuBtn = 1008;
				levelChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*9 + btnOffset.y, btnSize512.x, btnSize512.y), 
						   	   "btnUnderwater", Globals.data.btnUnderwater)) {
				menuBtn = 1007;
				levelChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*8 + btnOffset.y, btnSize512.x, btnSize512.y), 
							   "btnBattleRoom", Globals.data.btnBattleRoom)) {
				menuBtn = 1006;
				levelChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*7 + btnOffset.y, btnSize512.x, btnSize512.y), 
							   "btnQuake", Globals.data.btnQuake)) {
				menuBtn = 1005;
				levelChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*6 + btnOffset.y, btnSize512.x, btnSize512.y), 
							   "btnStreet", Globals.data.btnStreet)) {
				menuBtn = 1004;
				levelChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*5 + btnOffset.y, btnSize512.x, btnSize512.y), 
							   "btnPacMan", Globals.data.btnPacMan)) {
				menuBtn = 1003;
				levelChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*4 + btnOffset.y, btnSize512.x, btnSize512.y), 
							   "btnCube", Globals.data.btnCube)) {
				menuBtn = 1002;
				levelChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*3 + btnOffset.y, btnSize512.x, btnSize512.y), 
							   "btnMatrix", Globals.data.btnMatrix)) {
				menuBtn = 1001;
				levelChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), 
							   "btnBackFrom100", Globals.data.btnBack)) 
				menuBtn = back;
		}
		
		if (menuState == 200) { // difficulty choice
			Vector2 texSize = new Vector2(Globals.data.texDifficulty.width*scale, Globals.data.texDifficulty.height*scale);
			// The caption's bottom edge rests on the top of the Easy button in row 5.
			GUI.DrawTexture(new Rect(Screen.width/2f - texSize.x/2f + btnOffset.x, Screen.height - btnSize512.y*5 + btnOffset.y - texSize.y, texSize.x, texSize.y), 
							 Globals.data.texDifficulty, ScaleMode.ScaleToFit);
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*5 + btnOffset.y, btnSize512.x, btnSize512.y), 
							   "btnEasy", Globals.data.btnEasy)) {
				menuBtn = 2001;
				difficultyChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*4 + btnOffset.y, btnSize512.x, btnSize512.y), 
							   "btnMedium", Globals.data.btnMedium)) {
				menuBtn = 2002;
				difficultyChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y*3 + btnOffset.y, btnSize512.x, btnSize512.y), 
							   "btnHard", Globals.data.btnHard)) {
				menuBtn = 2003;
				difficultyChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), 
							   "btnBackFrom200", Globals.data.btnBack)) 
				menuBtn = back;
		}
		
		if (menuState == 300) { // enemies count
			Vector2 texSize = new Vector2(Globals.data.texEnemies.width*scale, Globals.data.texEnemies.height*scale);
			// The caption's bottom edge sits at row 4.5 of the wide-button grid, above the icon
			// row.
			GUI.DrawTexture(new Rect(Screen.width/2f - texSize.x/2f + btnOffset.x, Screen.height - btnSize512.y*4.5f + btnOffset.y - texSize.y, texSize.x, texSize.y), 
							 Globals.data.texEnemies, ScaleMode.ScaleToFit);
			// Four square icons side by side, centred: their left edges are at the centre minus 2,
			// minus 1, 0 and plus 1 icon widths. At height 1280 each icon is 128 wide, so together
			// they span the centre ±256.
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize128.x*2 + btnOffset.x, Screen.height - btnSize128.y*3.5f + btnOffset.y, btnSize128.x, btnSize128.y), 
							   "btn1", Globals.data.btn1)) {
				menuBtn = 3001;
				enemiesChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize128.x + btnOffset.x, Screen.height - btnSize128.y*3.5f + btnOffset.y, btnSize128.x, btnSize128.y), 
							   "btn2", Globals.data.btn2)) {
				menuBtn = 3002;
				enemiesChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f + btnOffset.x, Screen.height - btnSize128.y*3.5f + btnOffset.y, btnSize128.x, btnSize128.y), 
							   "btn3", Globals.data.btn3)) {
				menuBtn = 3003;
				enemiesChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f + btnSize128.x + btnOffset.x, Screen.height - btnSize128.y*3.5f + btnOffset.y, btnSize128.x, btnSize128.y), 
							   "btn4", Globals.data.btn4)) {
				menuBtn = 3004;
				enemiesChanged = true;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), 
							   "btnBackFrom300", Globals.data.btnBack)) 
				menuBtn = back;
		}
		
		if (menuState == 3) { // settings
			// Both branches use one position and one code and differ only in the icon shown, so a
			// click toggles whatever the current value.
			if (Settings.vibro) {
				// The vibration icon's right edge is at one third of the width; the sound icon's
				// left edge is at two thirds.
				if (GameUI.Button(new Rect(Screen.width/3f - btnSize128.x + btnOffset.x, Screen.height - btnSize128.y*3 + btnOffset.y, btnSize128.x, btnSize128.y), 
								   "btnVibroOnIcon", Globals.data.btnVibroOnIcon)) 
					menuBtn = 31;
			} else {
				if (GameUI.Button(new Rect(Screen.width/3f - btnSize128.x + btnOffset.x, Screen.height - btnSize128.y*3 + btnOffset.y, btnSize128.x, btnSize128.y), 
								   "btnVibroOffIcon", Globals.data.btnVibroOffIcon)) 
					menuBtn = 31;
			}
			if (Settings.sound) {
				if (GameUI.Button(new Rect(Screen.width/3f*2 + btnOffset.x, Screen.height - btnSize128.y*3 + btnOffset.y, btnSize128.x, btnSize128.y), 
								   "btnSoundOnIcon", Globals.data.btnSoundOnIcon)) 
					menuBtn = 32;
			} else {
				if (GameUI.Button(new Rect(Screen.width/3f*2 + btnOffset.x, Screen.height - btnSize128.y*3 + btnOffset.y, btnSize128.x, btnSize128.y), 
								   "btnSoundOffIcon", Globals.data.btnSoundOffIcon)) 
					menuBtn = 32;
			}
			if (GameUI.Button(new Rect(Screen.width/2f - btnSize512.x/2f + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), 
						   	   "btnBackToMainScreen3", Globals.data.btnBack)) 
				menuBtn = back;
		}
		
		if (menuState == 4) { // confirm
			// The confirmation caption starts two thirds of the way down. Yes sits at the left
			// screen edge and No at the right edge, one and a half button heights below the
			// caption's top.
			GUI.DrawTexture(new Rect(Screen.width/2f - Globals.data.texAreYoySure.width*scale/2f + btnOffset.x, Screen.height/1.5f + btnOffset.y, 
									  Globals.data.texAreYoySure.width*scale, Globals.data.texAreYoySure.height*scale), 
							 Globals.data.texAreYoySure, ScaleMode.ScaleToFit);
			if (GameUI.Button(new Rect(btnOffset.x, Screen.height/1.5f + btnSize256.y*1.5f + btnOffset.y, 
									   btnSize256.x, btnSize256.y), "btnYes", Globals.data.btnYes)) 
				menuBtn = 42;
			if (GameUI.Button(new Rect(Screen.width - btnSize256.x + btnOffset.x, Screen.height/1.5f + btnSize256.y*1.5f + btnOffset.y, 
									   btnSize256.x, btnSize256.y), "btnNo", Globals.data.btnNo)) 
				menuBtn = back;
		}
	}
	
	
	/// <summary>
	/// Acts on the code recorded by the last OnGUI clicks. The checks are plain ifs in sequence,
	/// and their order matters: a level or difficulty value is stored before the levelChanged and
	/// difficultyChanged checks below read it.
	/// </summary>
	void Update() {
		// main
		if (menuBtn == 1) {
			// Leaving the main screen pushes 0 so that the back code returns here.
			parameters.menuTree[parameters.menuTreePosition] = 0; // fill menu tree
			parameters.menuTreePosition++; // fill menu tree
			// Opening story sets the scene index to 10, which Continue and New Game both load.
			parameters.level = 10;
			menuState = 1;
		}
		if (menuBtn == 2) {
			parameters.menuTree[parameters.menuTreePosition] = 0; // fill menu tree
			parameters.menuTreePosition++; // fill menu tree
			menuState = 2;
		}
		if (menuBtn == 3) {
			parameters.menuTree[parameters.menuTreePosition] = 0; // fill menu tree
			parameters.menuTreePosition++; // fill menu tree
			menuState = 3;
		}
		if (menuBtn == 4) {
			parameters.menuTree[parameters.menuTreePosition] = 0; // fill menu tree
			parameters.menuTreePosition++; // fill menu tree
			menuState = 4;
		}
		
		// story
		if (menuBtn == 11) {
			parameters.gameMode = 3; // 3 - story
			parameters.newGame = false;
			Application.LoadLevel(parameters.level);
		}
		if (menuBtn == 12) {
			parameters.gameMode = 3; // 3 - story
			parameters.newGame = true;
			Application.LoadLevel(parameters.level);
		}
		
		// duel
		if (menuBtn == 21) {
			parameters.gameMode = 1; // 1 - duel pl
			// Both duel modes push the duel screen 2 and open level choice 100; gameMode then
			// decides where level choice leads.
			parameters.menuTree[parameters.menuTreePosition] = 2; // fill menu tree
			parameters.menuTreePosition++; // fill menu tree
			menuState = 100;
		}
		if (menuBtn == 22) {
			parameters.gameMode = 2; // 2 - duel 2pl
			parameters.menuTree[parameters.menuTreePosition] = 2; // fill menu tree
			parameters.menuTreePosition++; // fill menu tree
			menuState = 100;
		}
		
		// common
		if (menuBtn == back) {
			// Pops the back stack: it reads the top entry, decrements the position and zeroes the
			// freed slot. This needs menuTreePosition above zero, which holds because every screen
			// with a Back or No button is entered through a push.
			menuState = parameters.menuTree[parameters.menuTreePosition-1]; // fill menu tree
			parameters.menuTreePosition--; // fill menu tree
			parameters.menuTree[parameters.menuTreePosition] = 0;
			// Returning to a choice screen clears the value chosen there; for example, backing out
			// of enemy count to level choice resets level to 0.
			if (menuState == 100) parameters.level = 0; // nullify level
			if (menuState == 200) parameters.difficulty = 0; // nullify difficulty
			if (menuState == 300) parameters.botsNum = 0; // nullify bots number
		}
		
		// level choice
		if (menuBtn == 1001) parameters.level = 1; // level
		if (menuBtn == 1002) parameters.level = 2;
		if (menuBtn == 1003) parameters.level = 3;
		if (menuBtn == 1004) parameters.level = 4;
		if (menuBtn == 1005) parameters.level = 5;
		if (menuBtn == 1006) parameters.level = 6;
		if (menuBtn == 1007) parameters.level = 7;
		if (menuBtn == 1008) parameters.level = 8;
		if (menuBtn == 1009) parameters.level = 9;
		
		// difficulty
		if (menuBtn == 2001) parameters.difficulty = 1;
		if (menuBtn == 2002) parameters.difficulty = 2;
		if (menuBtn == 2003) parameters.difficulty = 3;
		
		// bot number
		if (menuBtn == 3001) parameters.botsNum = 1;
		if (menuBtn == 3002) parameters.botsNum = 2;
		if (menuBtn == 3003) parameters.botsNum = 3;
		if (menuBtn == 3004) parameters.botsNum = 4;
		
		// A one-player duel goes on to enemy count after pushing 100; a two-player duel loads the
		// chosen level at once. Story mode 3 never reaches level choice.
		if (levelChanged) {
			if (parameters.gameMode == 1) {
				parameters.menuTree[parameters.menuTreePosition] = 100; // fill menu tree
				parameters.menuTreePosition++; // fill menu tree
				menuState = 300;
			}
			if (parameters.gameMode == 2) Application.LoadLevel(parameters.level);
		}
		
		// Enemy count leads to difficulty and pushes 300 so that Back returns to the count screen.
		if (enemiesChanged) {
			parameters.menuTree[parameters.menuTreePosition] = 300; // fill menu tree
			parameters.menuTreePosition++; // fill menu tree
			menuState = 200;
		}
		
		// Difficulty is the last step of the one-player path and loads the level stored at level
		// choice.
		if (difficultyChanged) Application.LoadLevel(parameters.level);
		
		// settings
		if (menuBtn == 31) {
			// The toggle is persisted at once; OnGUI picks the matching icon on its next call.
			Settings.vibro = !Settings.vibro;
			Sys.SaveBool("SettingsVibro", Settings.vibro);
		}
		
		if (menuBtn == 32) {
			Settings.sound = !Settings.sound;
			Sys.SaveBool("SettingsSound", Settings.sound);
		}
		
		if (menuBtn == 42) {
			Application.Quit();
		}
		
		// Resetting here makes each click act once; without it the same code would run again every
		// frame.
		menuBtn = 0; // return btn to neutral
		levelChanged = false; // return to neutral
		difficultyChanged = false; // return to neutral
		enemiesChanged = false; // return to neutral
	}
}

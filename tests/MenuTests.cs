// Tests of the menus: boot, the main menu (uGUI and IMGUI), the pause menu, the settings they save.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	static void Press(float x, float y) { Tap(x, y); Frames(1); }
	static LoadParameters Params { get { return Get<LoadParameters>("Helper"); } }
	/// <summary>
	/// Rects that only touch at an edge count as apart.
	/// </summary>
	static bool Apart(Rect a, Rect b) { return a.xMax <= b.xMin || b.xMax <= a.xMin || a.yMax <= b.yMin || b.yMax <= a.yMin; }
	/// <summary>
	/// Inside the 720-point width and between 896 (640 + 256) and the bottom edge at 1280.
	/// </summary>
	static bool InLower(Rect r) { return r.xMin >= 0 && r.xMax <= 720 && r.yMin >= 640 + 256 && r.yMax <= 1280; }
	/// <summary>
	/// Buttons are 128 points scaled by size: size 1.5 gives 192.
	/// </summary>
	static Rect[] Ct2(Vector2[] pos, float size) { return pos.Select(p => new Rect(p.x, p.y, 128 * size, 128 * size)).ToArray(); }
	static void AssertLayout(Rect[] r)
	{
		for (int i = 0; i < 4; i++)
		{
			Assert.True(InLower(r[i]), "button " + i + " at " + r[i]);
			for (int j = i + 1; j < 4; j++) Assert.True(Apart(r[i], r[j]), "buttons " + i + " and " + j);
		}
	}

	// Job 1: scene 0 starts, Settings loads the saved settings into the menu's buttons, and GameController lives on.
	[Fact]
	public void Boot()
	{
		// Saved before Launch so the boot reads it.
		Sys.SaveBool("SettingsSound", true);
		Launch();
		var gc = Find("GameController");
		Assert.True(Settings.sound);
		Assert.True(Menu.btnSoundOn.activeSelf);
		Assert.False(Menu.btnSoundOff.activeSelf);
		Assert.Equal(1, AudioListener.volume);
		Assert.Same(Globals.data, gc.GetComponent(typeof(Data)));
		Duel(1);
		// GameController survives the scene change as the same object.
		Assert.Same(gc, Find("GameController"));
		Assert.Equal(0, Engine.exceptions);
	}

	// Job 2: the uGUI menu browses the arenas, sets the duel, switches saved settings, walks back with Escape and starts the duel.
	[Fact]
	public void MainMenuUGui()
	{
		var menu = Menu;
		// Three forward, one back leaves arena 3, and both the P1 and P2 texts follow.
		menu.NextLevel(); menu.NextLevel(); menu.NextLevel(); menu.PrevLevel();
		Assert.Equal("LevelPacMan", menu.imgPreviewLevel1P.sprite.name);
		Assert.Equal("PacMan", menu.txtLevelNameP2.text);
		Assert.Equal("3/8", menu.txtLevelCounterP1.text);
		menu.SettingVibro(true);
		menu.SettingSound(true);
		Assert.Equal(1, PlayerPrefs.GetInt("SettingsVibro"));
		Assert.Equal(1, PlayerPrefs.GetInt("SettingsSound"));
		Assert.Equal(1, AudioListener.volume);
		Key(KeyCode.Escape);
		// Escape on the main screen opens the exit screen; a second Escape returns.
		Assert.True(menu.scrExit.activeSelf);
		Key(KeyCode.Escape);
		Assert.True(menu.scrMain.activeSelf);
		menu.SetEnemiesCount(2);
		menu.SetDifficulty(3);
		menu.StartDuelPvE();
		Frames(3);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(3, Globals.difficulty);
		Assert.Equal(2, Stickman.collection.Count(s => s.type == "Bot"));
		Assert.Contains(Stickman.collection, s => s.name == "Player1");
		Assert.Equal(0, Engine.exceptions);
	}

	// MainMenu's buttons on the 720 x 1280 screen (GUI points): the 512 buttons n rows up from the bottom, centred.
	static float Row(float n) { return 1280 - 102.4f * n - 80 + 51.2f; }

	// Job 3: the IMGUI menu saves a setting, exit asks first, and duel -> 1 player -> arena -> enemies -> difficulty starts the arena.
	[Fact]
	public void MainMenuImgui()
	{
		Press(360, Row(2));            // settings
		Press(176, 880);               // vibration
		Assert.Equal(1, PlayerPrefs.GetInt("SettingsVibro"));
		Press(360, Row(1));            // back
		Press(360, Row(1));            // exit
		Press(592, 1029);              // no
		Press(360, Row(3));            // duel
		Press(360, Row(4));            // 1 player
		Press(360, Row(4));            // Cube
		Press(296, 816);               // 2 enemies
		Press(360, Row(3));            // hard
		Frames(3);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(3, Globals.difficulty);
		Assert.Equal(2, Stickman.collection.Count(s => s.type == "Bot"));
		Assert.Equal(0, Engine.exceptions);
	}

	// MainMenu's tree: each screen pushes where it came from, Back pops it and clears the choice; two players load at once.
	[Fact]
	public void MenuTreeAndBack()
	{
		Press(360, Row(1));            // exit
		Press(128, 1029);              // yes
		Assert.True(Engine.quit);
		Assert.Equal(0, Engine.exceptions);
		// After the exit no more frames run, so the game is started again.
		Launch();
		Press(360, Row(4));            // story
		Assert.Equal(10, Params.level);
		Assert.True(Drawn("btnNewGame"));
		Press(360, Row(1));            // back
		Press(360, Row(3));            // duel
		Press(360, Row(4));            // 1 player
		Press(360, Row(3));            // Matrix
		Assert.Equal(new[] { 0, 2, 100 }, Params.menuTree.Take(Params.menuTreePosition));
		Assert.Equal(1, Params.level);
		Press(168, 816);               // 1 enemy
		Assert.Equal(300, Params.menuTree[3]);
		Press(360, Row(1));            // back to the enemies
		Assert.Equal(0, Params.botsNum);
		Assert.True(Drawn("btn4"));
		Press(360, Row(1));            // back to the arenas
		Assert.Equal(0, Params.level);
		Assert.True(Drawn("btnCircle"));
		Press(360, Row(1));            // back to the duel
		Assert.True(Drawn("btn2Players"));
		Press(360, Row(1));            // back to the main screen
		// Back at the main screen the tree is empty.
		Assert.Equal(0, Params.menuTreePosition);
		Assert.True(Drawn("btnExit"));
		Press(360, Row(3));            // duel
		Press(360, Row(3));            // 2 players
		Press(360, Row(5));            // PacMan
		Frames(3);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, Globals.gameMode);
		Assert.Contains(Stickman.collection, s => s.name == "Player2");
		Assert.Equal(0, Engine.exceptions);
	}

	// MenuFuncs: the arenas wrap round both ways among eight; the ninth comes after SecretLevel555.
	[Fact]
	public void ArenaWrapAndSecretLevel()
	{
		var menu = Menu;
		// Back from the first arena wraps to the eighth.
		menu.PrevLevel();
		Assert.Equal("8/8", menu.txtLevelCounterP2.text);
		Assert.Equal("Soccer", menu.txtLevelNameP1.text);
		menu.NextLevel();
		Assert.Equal("1/8", menu.txtLevelCounterP1.text);
		// Launch again so the menu counts the ninth arena.
		PlayerPrefs.SetInt("SecretLevel555", 1);
		Launch();
		menu = Menu;
		menu.PrevLevel();
		Assert.Equal("9/9", menu.txtLevelCounterP1.text);
		Assert.Equal("LevelCircle", menu.imgPreviewLevel2P.sprite.name);
		menu.StartDuelPvP();
		Frames(3);
		// The ninth arena loads scene 9.
		Assert.Equal(9, Application.loadedLevel);
		Assert.Equal(0, Engine.exceptions);
	}

	// GameMenu's buttons (GUI points) in a duel against bots: the 512 buttons n rows up from the bottom, centred.
	static float P(float n) { return 1280 - 89.6f * n - 100 + 44.8f; }

	// Job 11: Escape pauses and resumes; settings -> controls and colour save what changed; exit to the main menu after confirming.
	[Fact]
	public void PauseMenu()
	{
		Duel(1);
		Key(KeyCode.Escape);
		Assert.True(Globals.paused);
		// The pause stops time altogether.
		Assert.Equal(0, Time.timeScale);
		Key(KeyCode.Escape);
		Assert.False(Globals.paused);
		Assert.Equal(1, Time.timeScale);
		Key(KeyCode.Escape);
		Press(360, P(4));              // settings
		Press(360, P(4));              // controls
		Press(584, 911.2f);            // next control type
		// The change is saved at once, before leaving the screen.
		Assert.Equal(1, PlayerPrefs.GetInt("ctrlTypeP1"));
		Assert.True(Drawn("texAnimControlType2Demo"));
		Press(360, P(1));              // back
		Press(360, P(3));              // colour
		// The sixth colour is index 5.
		Press(312, 832);               // the sixth colour
		Press(360, P(1));              // back
		Assert.Equal(5, PlayerPrefs.GetInt("colorP1"));
		Press(360, P(1));              // back
		Press(360, P(3));              // main menu
		Press(592, 796);               // no
		// No keeps the pause menu open.
		Assert.True(Drawn("btnResume"));
		Press(360, P(3));              // main menu
		Press(128, 796);               // yes
		Frames(2);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Empty(Stickman.collection);
		Assert.Equal(0, Engine.exceptions);
	}

	// The pause menu's control type wraps round both ways: left from the first is the last, right from the last the first.
	[Fact]
	public void ControlTypeCycles()
	{
		Duel(1);
		Key(KeyCode.Escape);
		Press(360, P(4));
		Press(360, P(4));
		// Left from type 0 goes to 2, the last of three.
		Press(136, 911.2f);
		Assert.Equal(2, PlayerPrefs.GetInt("ctrlTypeP1"));
		Press(584, 911.2f);
		Assert.Equal(0, PlayerPrefs.GetInt("ctrlTypeP1"));
		Assert.Equal(0, Engine.exceptions);
	}

	static void Drag(float x, float y, float toX, float toY)
	{
		Touch(x, y);
		for (int i = 0; i < 30; i++) Touch(toX, toY);
		Lift();
	}

	// GameUI's overlap rules, and the type-2 layout editor keeps the dragged buttons apart and in the lower screen.
	[Fact]
	public void LayoutEditor()
	{
		// A point on the corner counts as overlapping.
		Assert.True(GameUI.POverlap(new Vector2(10, 10), new Rect(0, 0, 10, 10)));
		Assert.False(GameUI.POverlap(new Vector2(10.1f, 5), new Rect(0, 0, 10, 10)));
		Assert.True(GameUI.QuadOverlap(new Rect(5, 5, 10, 10), new Rect(0, 0, 10, 10)));
		Assert.False(GameUI.QuadOverlap(new Rect(11, 0, 10, 10), new Rect(0, 0, 10, 10)));
		var r = new Rect(0, 0, 10, 10);
		// Overlapping only its own entry gives false; a second overlapping rect gives true.
		Assert.False(GameUI.AllQuadsOverlap(r, new[] { r, new Rect(20, 0, 10, 10) }));
		Assert.True(GameUI.AllQuadsOverlap(r, new[] { r, new Rect(20, 0, 10, 10), new Rect(-5, 8, 10, 10) }));

		// Index 1 is the type whose layout is cT2BtnPosP1.
		Settings.ctrlTypeP1 = 1;
		Duel(1);
		Key(KeyCode.Escape);
		Press(360, P(4));
		Press(360, P(4));
		Press(360, P(2.5f));           // change
		var b = Settings.cT2BtnPosP1;
		// 64 is half a 128 button, so the drag grabs button 0's centre and drops it on button 1's.
		Drag(b[0].x + 64, b[0].y + 64, b[1].x + 64, b[1].y + 64);
		AssertLayout(Ct2(Settings.cT2BtnPosP1, 1));
		Drag(b[3].x + 64, b[3].y + 64, 900, 300);
		AssertLayout(Ct2(Settings.cT2BtnPosP1, 1));
		// Dragged off screen, the button is held at the lower right: x 720 - 128 = 592, y 640 +
		// 256 = 896.
		Assert.Equal(new Vector2(720 - 128, 640 + 256), Settings.cT2BtnPosP1[3]);
		Assert.Equal(0, Engine.exceptions);
	}

	// Sys saves to the PlayerPrefs file and the next run's Settings loads each kind back; what was never saved keeps its default.
	[Fact]
	public void SavedSettingsReload()
	{
		Sys.SaveBool("SettingsVibro", true);
		Sys.SaveBool("SettingsSound", false);
		Sys.SaveInt("ctrlTypeP2", 2);
		Sys.SaveInt("colorP1", 7);
		Sys.SaveFloat("cT2BtnSizeP1", 1.25f);
		// Each position is saved under the key plus its index: index 3 is 10.5 + 450 = 460.5.
		for (int i = 0; i < 4; i++) Sys.SaveVector2("cT2BtnPosP1" + i, new Vector2(10.5f + 150 * i, 1000.25f));
		Sys.SaveVector2("cT3BtnPosP2", new Vector2(300.5f, 950.75f));
		Launch();
		Assert.True(Settings.vibro);
		Assert.False(Settings.sound);
		Assert.Equal(2, Settings.ctrlTypeP2);
		Assert.Equal(7, Settings.colorP1);
		Assert.Equal(1.25f, Settings.cT2BtnSizeP1);
		Assert.Equal(new Vector2(460.5f, 1000.25f), Settings.cT2BtnPosP1[3]);
		Assert.Equal(new Vector2(300.5f, 950.75f), Settings.cT3BtnPosP2);
		// Never saved, so the defaults stand.
		Assert.Equal(Globals.defaultCT2BtnPosP2, Settings.cT2BtnPosP2);
		Assert.Equal(Globals.defaultCT3BtnPosP1, Settings.cT3BtnPosP1);
		Assert.Equal(0, Engine.exceptions);
	}

	// Issue 5 part 1: first-run type-2 buttons are usable, size 1, in the lower screen; both players' Default buttons restore the layouts.
	[Fact]
	public void ControlDefaults()
	{
		Assert.Equal(1, Settings.cT2BtnSizeP1);
		Assert.Equal(1, Settings.cT2BtnSizeP2);
		AssertLayout(Ct2(Settings.cT2BtnPosP1, 1));
		AssertLayout(Ct2(Settings.cT2BtnPosP2, 1));
		Assert.True(InLower(new Rect(Settings.cT3BtnPosP1.x, Settings.cT3BtnPosP1.y, 128, 128)));
		Settings.ctrlTypeP1 = Settings.ctrlTypeP2 = 1;
		Duel(1, 0);
		var rt = Settings.cT2BtnPosP1[1];
		Touch(rt.x + 64, rt.y + 64);
		// A second touch frame, so the held button is drawn at full alpha.
		Touch(rt.x + 64, rt.y + 64);
		Assert.Contains(Engine.drawn, d => d.texture.name == "btnRt" && d.color.a == 1);
		Lift();

		// Copied because the arrays are changed in place below and Default must bring back these
		// values.
		var p1 = (Vector2[])Settings.cT2BtnPosP1.Clone();
		var p2 = (Vector2[])Settings.cT2BtnPosP2.Clone();
		Settings.cT2BtnPosP1[0] = Settings.cT2BtnPosP2[0] = new Vector2(300, 1000);
		Settings.cT2BtnSizeP1 = Settings.cT2BtnSizeP2 = 1.5f;
		Settings.cT3BtnPosP1 = Settings.cT3BtnPosP2 = new Vector2(200, 900);
		Key(KeyCode.Escape);
		Press(360, 946.4f); Press(360, 946.4f); Press(360, 1080.8f);    // settings, controls, change
		Press(360, 333.6f); Press(360, 199.2f);                         // Player2: controls, change
		Press(540.8f, 844); Press(179.2f, 436);                         // defaults
		Assert.Equal(p1, Settings.cT2BtnPosP1);
		Assert.Equal(p2, Settings.cT2BtnPosP2);
		Assert.Equal(1, Settings.cT2BtnSizeP1);
		Assert.Equal(1, Settings.cT2BtnSizeP2);
		Press(576.6f, 754.4f); Press(143.4f, 525.6f);                   // back to the controls
		// Leaving the controls saves each position under the key plus its index.
		Assert.Equal(p1[0], Sys.LoadVector2("cT2BtnPosP10"));
		Assert.Equal(1, PlayerPrefs.GetFloat("cT2BtnSizeP2"));
		Press(584, 991.2f); Press(136, 288.8f);                         // next type: 3
		Press(360, 1080.8f); Press(360, 199.2f);                        // change
		Press(360, 754.4f); Press(360, 525.6f);                         // defaults
		Assert.Equal(Globals.defaultCT3BtnPosP1, Settings.cT3BtnPosP1);
		Assert.Equal(Globals.defaultCT3BtnPosP2, Settings.cT3BtnPosP2);
		Assert.Equal(0, Engine.exceptions);
	}
}

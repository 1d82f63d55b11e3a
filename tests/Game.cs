// Test helper: a fresh game on the engine stand-in with the example's scenes and prefabs, driven frame by frame
// with the player's input, as the example's commands drive it.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
	/// <summary>
	/// One temporary PlayerPrefs file per test, deleted in Dispose.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();

	// Boots scene 0 as a new install: empty PlayerPrefs file, the game's static collections empty.
	protected Game()
	{
		// Set before Launch so the first load already reads this file.
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		Launch();
	}

	// Starts the program (anew) on the same PlayerPrefs file.
	protected static void Launch()
	{
		Engine.Reset();
		// Emptied before the scene loads, so fighters of an earlier run can't be found by name.
		Stickman.collection = new Stickman[0];
		Waypoint.collection = new Waypoint[0];
		SpawnPoint.collection = new SpawnPoint[0];
		Stickman.botCount = 0;
		Scenes.Register();
		Engine.LoadLevel(0);
		Frames(2);
	}

	public void Dispose() { File.Delete(prefs); }

	/// <summary>
	/// Stops once the game quits, so a test that exits runs no further frames.
	/// </summary>
	protected static void Frames(int n) { for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame(); }
	// GUI points, origin top-left, as the example's commands take them.
	static Vector2 Screen(float x, float y) { return new Vector2(x, UnityEngine.Screen.height - y); }
	protected static void Touch(float x, float y) { Engine.SetTouch(true, Screen(x, y)); Frames(1); }
	/// <summary>
	/// Released where the pointer already is, so the ending touch does not jump.
	/// </summary>
	protected static void Lift() { Engine.SetTouch(false, Input.mousePosition); Frames(1); }
	protected static void Tap(float x, float y) { Touch(x, y); Engine.SetTouch(false, Screen(x, y)); Frames(1); }
	/// <summary>
	/// Held one frame and released one frame, so GetKeyDown fires exactly once.
	/// </summary>
	protected static void Key(KeyCode k) { Engine.SetKey(k, true); Frames(1); Engine.SetKey(k, false); Frames(1); }
	protected static MenuFuncs Menu { get { return Engine.SceneObjects().Select(o => (MenuFuncs)o.GetComponent(typeof(MenuFuncs))).First(m => m); } }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) where T : Component { return (T)GameObject.Find(name).GetComponent(typeof(T)); }
	protected static Stickman Fighter(string name) { return Stickman.collection.First(s => s.name == name); }
	protected static int Count(string name) { return Engine.SceneObjects().Count(o => o.name == name); }
	protected static bool Drawn(string texture) { return Engine.drawn.Any(d => d.texture && d.texture.name == texture); }

	// From the main menu's uGUI buttons: arena n (1-9) against bots, or two players; then the arena's first frames.
	protected static void Duel(int arena, int bots = 1, int difficulty = 1)
	{
		var menu = Menu;
		// From arena 1, arena n takes n - 1 steps: arena 4 takes three.
		for (int i = 1; i < arena; i++) menu.NextLevel();
		menu.SetEnemiesCount(bots);
		menu.SetDifficulty(difficulty);
		if (bots > 0) menu.StartDuelPvE(); else menu.StartDuelPvP();
		Frames(3);
	}
	// Back to the main menu through the pause menu: Escape, main menu, yes (its buttons sit lower in a duel against bots).
	protected static void Quit()
	{
		// Mode 1 taps 956 then 796; other modes 1036 then 876.
		float y = Globals.gameMode == 1 ? -100 : -20;
		Key(KeyCode.Escape);
		Tap(360, 1056 + y);
		Frames(1);
		Tap(128, 896 + y);
		Frames(3);
	}
	protected static void Story(bool newGame = true)
	{
		if (newGame) Menu.StartNewGame(); else Menu.LoadGame();
		Frames(3);
	}
}

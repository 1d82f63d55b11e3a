// The headless player: builds the game's scenes (Scenes.cs), starts scene 0 and runs frames on the engine
// stand-in, fed by commands from standard input or the file named as first argument, one a line:
// frames N, key K, hold K, release K, touch X Y, lift, tap X Y, click X Y, ui METHOD [ARG], show, quit
// (points in GUI coordinates, origin top-left, on the 720 x 1280 screen).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Scenes.Register();
		Engine.LoadLevel(0);
		var finger = Vector2.zero;
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null)
		{
			var a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0 || a[0].StartsWith("#")) continue;
			switch (a[0])
			{
				case "frames": Frames(int.Parse(a[1])); break;
				case "key": Engine.SetKey(Key(a[1]), true); Frames(1); Engine.SetKey(Key(a[1]), false); Frames(1); break;
				case "hold": Engine.SetKey(Key(a[1]), true); Frames(1); break;
				case "release": Engine.SetKey(Key(a[1]), false); Frames(1); break;
				case "touch": finger = Point(a); Engine.SetTouch(true, finger); Frames(1); break;
				case "lift": Engine.SetTouch(false, finger); Frames(1); break;
				case "tap": finger = Point(a); Engine.SetTouch(true, finger); Frames(1); Engine.SetTouch(false, finger); Frames(1); break;
				case "click": Engine.SetMouse(true, Point(a)); Frames(1); Engine.SetMouse(false, Point(a)); Frames(1); break;
				case "ui": Ui(a); Frames(1); break;
				case "show": Show(); break;
				case "quit": return;
				default: Console.Error.WriteLine("unknown command: " + line); break;
			}
		}
	}

	static void Frames(int n) { for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame(); }
	static KeyCode Key(string k) { return (KeyCode)Enum.Parse(typeof(KeyCode), k, true); }
	static Vector2 Point(string[] a) { return new Vector2(float.Parse(a[1]), Screen.height - float.Parse(a[2])); }

	// As a uGUI button calls the scene's MenuFuncs.
	static void Ui(string[] a)
	{
		var menu = Engine.SceneObjects().Select(o => (MenuFuncs)o.GetComponent(typeof(MenuFuncs))).FirstOrDefault(m => m);
		var method = typeof(MenuFuncs).GetMethod(a[1]);
		if (!menu || method == null) { Console.Error.WriteLine("no MenuFuncs." + a[1] + " in this scene"); return; }
		var p = method.GetParameters();
		try { method.Invoke(menu, p.Length == 0 ? null : new[] { Convert.ChangeType(string.Join(" ", a.Skip(2)), p[0].ParameterType) }); }
		catch (System.Reflection.TargetInvocationException e) { Engine.exceptions++; Console.Error.WriteLine(e.InnerException); }
	}

	static void Show()
	{
		Console.WriteLine($"scene {Application.loadedLevel} {Scenes.names[Application.loadedLevel]} gameMode={Globals.gameMode} levelNum={Globals.levelNum} paused={Globals.paused} gameOver={Globals.gameOver} timeScale={Time.timeScale:0.##}");
		foreach (var s in Stickman.collection)
			Console.WriteLine($"stickman {s.name} {s.type} {s.state} life={s.life:0.00} head=({s.head.transform.position.x:0.00}, {s.head.transform.position.y:0.00})");
		foreach (var d in Engine.drawn)
			Console.WriteLine($"drawn {(d.texture ? d.texture.name : "-")} ({d.rect.x:0}, {d.rect.y:0}, {d.rect.width:0}, {d.rect.height:0})");
		foreach (var o in Engine.SceneObjects())
		{
			var s = (AudioSource)o.GetComponent(typeof(AudioSource));
			if (s && s.isPlaying) Console.WriteLine("playing " + s.clip.name);
		}
		Console.WriteLine("active " + string.Join(" ", Engine.SceneObjects().Where(o => o.activeInHierarchy).Select(o => o.name)));
	}
}

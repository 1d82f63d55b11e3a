// The game's scenes (0 main menu, 1-9 arenas, 10 story) and prefabs, built in code out of the game's
// classes with blank placeholder art, as Unity would load them from its assets. Used by Program and the tests.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Indexed by scene number: 0 is the main menu, 1 to 9 the arenas and 10 the story. MainMenu
	/// takes names[i + 1] for the duel preview sprites.
	/// </summary>
	public static readonly string[] names = { "MainMenu", "LevelMatrix", "LevelCube", "LevelPacMan", "LevelStreet", "LevelQuake",
		"LevelBattleRoom", "LevelUnderwater", "LevelSoccer", "LevelCircle", "StoryLevel" };
	/// <summary>
	/// The camera's orthographic size per scene, from which Level derives the arena. Scene 3, for
	/// example, gives H = 38 and W = 21.375. Entry 0 is unused because the main menu uses size 5.
	/// </summary>
	static readonly float[] maxOrtho = { 0, 5.33f, 5.4f, 19f, 6.5f, 5.8f, 10.32f, 7.82f, 5.6f, 5.33f, 6.2f };
	/// <summary>
	/// These prefab roots are built once by Prefabs. Once stickman is set, Prefabs does nothing on
	/// later level loads.
	/// </summary>
	static GameObject stickman, stickmanExo, wormhole, medkit, splash, garbage, regenerator, explosionAnim, fountain;
	/// <summary>
	/// Level sets these first; Walls and Story read them, so they must be set before either runs.
	/// </summary>
	static float W, H; // the arena being built

	public static void Register()
	{
		Engine.RegisterScene(0, names[0], MainMenu);
		// Copying i into n gives each lambda its own scene number. The loop variable is shared, so
		// capturing it would leave every scene reading 11.
		for (int i = 1; i <= 10; i++) { int n = i; Engine.RegisterScene(n, names[n], () => Level(n)); }
	}

	// ---- placeholders and helpers ----
	static Texture2D Tex(string n, int w, int h) { var t = new Texture2D(w, h); t.name = n; return t; }
	/// <summary>
	/// The sprite is 64 pixels square at 100 pixels per unit with its pivot in the middle, so it is
	/// 0.64 units wide.
	/// </summary>
	static Sprite Spr(string n) { var s = Sprite.Create(Tex(n, 64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f), 100); s.name = n; return s; }
	/// <summary>
	/// 22050 mono samples at 44100 Hz make a half-second clip.
	/// </summary>
	static AudioClip Clip(string n) { return AudioClip.Create(n, 22050, 1, 44100, false); }
	/// <summary>
	/// Returns a placeholder for sprite, clip or texture types and null for any other type, which
	/// is why Fill can call it with an empty name as a type test.
	/// </summary>
	static object Art(Type t, string n)
	{
		if (t == typeof(Sprite)) return Spr(n);
		if (t == typeof(AudioClip)) return Clip(n);
		// Textures are 512 wide; names containing "Anim" get a height of 682, all others 128.
		if (t == typeof(Texture) || t == typeof(Texture2D)) return Tex(n, 512, n.Contains("Anim") ? 682 : 128);
		return null;
	}
	// Every empty art field (and array of art, 16 long) of c gets placeholders named after the field.
	static T Fill<T>(T c)
	{
		// Only public instance fields are considered.
		foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			var e = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// Fields that already hold a value are kept, and fields of non-art types are skipped.
			if (f.GetValue(c) != null || Art(e, "") == null) continue;
			if (!f.FieldType.IsArray) { f.SetValue(c, Art(e, f.Name)); continue; }
			// An array field named frames, for example, gets sixteen entries named frames[0] to
			// frames[15].
			var a = Array.CreateInstance(e, 16);
			for (int i = 0; i < 16; i++) a.SetValue(Art(e, f.Name + "[" + i + "]"), i);
			f.SetValue(c, a);
		}
		return c;
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		var g = new GameObject(name);
		// Without a parent the object stays at the scene root.
		if (parent) g.transform.parent = parent.transform;
		// The position is local, so x and y are offsets from the parent.
		g.transform.localPosition = new Vector3(x, y, 0);
		if (!active) g.SetActive(false);
		return g;
	}
	/// <summary>
	/// The sprite takes the object's name.
	/// </summary>
	static SpriteRenderer Sr(GameObject g) { var r = g.AddComponent<SpriteRenderer>(); r.sprite = Spr(g.name); return r; }
	static SpriteRenderer Sr(string name, GameObject parent = null, float x = 0, float y = 0) { return Sr(Obj(name, parent, x, y)); }
	static CircleCollider2D Col(GameObject g, float r, bool trigger = false) { var c = g.AddComponent<CircleCollider2D>(); c.radius = r; c.isTrigger = trigger; return c; }
	// Looping and playing on awake as the scene sets them.
	static AudioSource Snd(GameObject g, bool loop = false, bool awake = false) { var a = g.AddComponent<AudioSource>(); a.clip = Clip(g.name); a.loop = loop; a.playOnAwake = awake; return a; }
	static Rigidbody2D Body(GameObject g, float mass = 1) { var b = g.AddComponent<Rigidbody2D>(); b.mass = mass; return b; }
	static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component { return Obj(name, parent, x, y).AddComponent<T>(); }

	// ---- prefabs: built once, kept across level loads ----
	static void Prefabs()
	{
		// The early return comes before makingPrefabs is set, so a repeat call leaves the flag
		// untouched.
		if (stickman) return;
		Engine.makingPrefabs = true;
		stickman = Fighter("Stickman");
		stickmanExo = Fighter("StickmanExo");
		stickmanExo.AddComponent<ExoSkeleton>();
		stickmanExo.AddComponent<BossBotMaxDrag>();
		// Finds the part by the name "Body" that Fighter gives it, so renaming that part breaks
		// this line.
		var window = Obj("Window", stickmanExo.transform.Find("Body").gameObject, 0, 0.1f);
		Col(window, 0.15f);
		window.AddComponent<BossCabin>();

		wormhole = Obj("Wormhole");
		var hole = wormhole.AddComponent<Wormhole>();
		Snd(wormhole);
		hole.wormhole0 = Sr("Wormhole0", wormhole).transform;
		hole.wormhole1 = Sr("Wormhole1", wormhole).transform;
		hole.wormhole2 = Sr("Wormhole2", wormhole).transform;
		hole.maxSize = 1.5f;
		// Left empty here; SpawnEffect names each copy after the fighter it brings in.
		hole.bodyName = "";

		medkit = Obj("MedKit");
		Sr(medkit);
		Col(medkit, 0.3f, true);
		var kit = medkit.AddComponent<MedKit>();
		kit.cross = Sr("Cross", medkit);
		kit.bloom = Sr("Bloom", medkit);

		splash = Obj("WaterSplash");
		Sr(splash);
		Fill(splash.AddComponent<AnimateAndDestroy>());

		garbage = Obj("GarbageElement");
		Sr(garbage);
		Fill(garbage.AddComponent<GarbageElement>());

		regenerator = Obj("HealthRegenerator");
		Col(regenerator, 0.8f);
		Sr(regenerator);
		Snd(regenerator, true);
		// The regen point sits 2 units above the regenerator.
		regenerator.AddComponent<HealthRegenerator>().regenPoint = Obj("RegenPoint", regenerator, 0, 2).transform;

		explosionAnim = Obj("ExplosionAnim");
		Sr(explosionAnim);
		explosionAnim.AddComponent<UpdateExplosionAnim>();

		fountain = Obj("Fountain");
		Snd(fountain, true, true);
		Col(fountain, 1, true);
		var f = fountain.AddComponent<Fountain>();
		f.fountain = Sr("fountain", fountain, 0, 1).transform;
		f.splashesRt = Sr("splashesRt", fountain, 0.3f, 2).transform;
		f.splashesLf = Sr("splashesLf", fountain, -0.3f, 2).transform;
		f.splashesRt_2 = Sr("splashesRt_2", fountain, 0.4f, 2).transform;
		f.splashesLf_2 = Sr("splashesLf_2", fountain, -0.4f, 2).transform;
		f.groundSplashes = Sr("groundSplashes", fountain).transform;
		Engine.makingPrefabs = false;
	}

	// The fighter: body parts hung on each other by joints, hammers on forearms and legs, centre and life bar.
	static GameObject Fighter(string name)
	{
		var root = Obj(name);
		var man = root.AddComponent<Stickman>();
		root.AddComponent<StickmanColor>();
		// Part takes its collider radius and the part it hangs on. The head hangs on nothing, the
		// body on the head, the arms and legs on the body, and the forearms on the arms.
		var head = Part("Head", root, 0, 0.9f, 0.22f, null);
		head.AddComponent<HeadCollider>();
		head.rigidbody2D.mass = 5; // the head carries the fighter: the joints hold the rest to it
		head.rigidbody2D.drag = 5;
		var body = Part("Body", root, 0, 0.4f, 0.2f, head);
		var lArm = Part("LArm", root, -0.25f, 0.5f, 0.1f, body);
		var rArm = Part("RArm", root, 0.25f, 0.5f, 0.1f, body);
		// Hammers sit on the outer side: negative x on the left, positive on the right.
		Hammer(Part("LForearm", root, -0.45f, 0.3f, 0.1f, lArm), -0.1f);
		Hammer(Part("RForearm", root, 0.45f, 0.3f, 0.1f, rArm), 0.1f);
		var lLeg = Part("LLeg", root, -0.15f, -0.1f, 0.12f, body);
		var rLeg = Part("RLeg", root, 0.15f, -0.1f, 0.12f, body);
		Hammer(lLeg, -0.05f);
		Hammer(rLeg, 0.05f);
		// The centre starts at the body's height and is given the six main parts, not the
		// forearms.
		var center = Add<CenterPoint>("Center", root, 0, 0.4f);
		center.head = head.transform; center.body = body.transform; center.lArm = lArm.transform;
		center.rArm = rArm.transform; center.lLeg = lLeg.transform; center.rLeg = rLeg.transform;
		// As a child of the head, 0.4 above it, the life bar moves with the head.
		var bar = Sr("LifeBar", head, 0, 0.4f).gameObject.AddComponent<UpdateLifeBar>();
		bar.startColor = Color.green;
		// Stickman.Update, Destroy and Explode all read center, so these must be set before the
		// fighter runs.
		man.head = head; man.center = center.transform; man.root = root.transform;
		return root;
	}
	/// <summary>
	/// Each part gets a body of mass 1, a circle collider of radius r, a sprite and GravityDefault.
	/// It gets a hinge to hangsOn's Rigidbody2D only when hangsOn is given.
	/// </summary>
	static GameObject Part(string name, GameObject root, float x, float y, float r, GameObject hangsOn)
	{
		var g = Obj(name, root, x, y);
		Body(g);
		Col(g, r);
		Sr(g);
		g.AddComponent<GravityDefault>();
		if (hangsOn) g.AddComponent<HingeJoint2D>().connectedBody = hangsOn.GetComponent<Rigidbody2D>();
		return g;
	}
	/// <summary>
	/// The hammer sits 0.15 below the part with a 0.08 collider. Its name "Hammer" is what
	/// BarrelExplosive matches to credit the hit to the parent part.
	/// </summary>
	static void Hammer(GameObject part, float x) { var h = Obj("Hammer", part, x, -0.15f); Col(h, 0.08f); h.AddComponent<UpdatePunch>(); }

	// ---- scene 0 ----
	static void MainMenu()
	{
		// The prefabs must exist before Data's fields are pointed at them below.
		Prefabs();
		var gc = Obj("GameController");
		gc.AddComponent<Settings>();
		gc.AddComponent<Globals>();
		// Fill runs first and only fills empty art fields; the prefab fields are GameObjects, so
		// Fill leaves them for the lines below.
		var data = Fill(gc.AddComponent<Data>());
		data.stickman = stickman; data.stickmanExo = stickmanExo; data.wormhole = wormhole; data.medkit = medkit;
		data.waterSplash = splash; data.garbageElement = garbage; data.healthRegenerator = regenerator;
		// BarrelExplosive spawns this explosionAnim prefab through Globals.effects.
		Fill(gc.AddComponent<Effects>()).explosionAnim = explosionAnim;
		Fill(gc.AddComponent<Data2>());
		gc.AddComponent<ControlsUI>();
		gc.AddComponent<GameMenu>();
		Add<LoadParameters>("Helper");
		MainCamera(5);

		var menu = Obj("MainMenuController");
		var mf = menu.AddComponent<MenuFuncs>();
		menu.AddComponent<MainMenu>();
		var canvas = Obj("Canvas");
		// Only scrMain and its social panels start active; every other screen starts hidden.
		mf.scrMain = Obj("scrMain", canvas);
		mf.socialPanelRus = Obj("socialPanelRus", mf.scrMain);
		mf.socialPanelEng = Obj("socialPanelEng", mf.scrMain);
		mf.scrStory = Obj("scrStory", canvas, active: false);
		mf.btnContinue = Add<Button>("btnContinue", mf.scrStory);
		mf.scrNewGameConfirm = Obj("scrNewGameConfirm", canvas, active: false);
		mf.scrDuel = Obj("scrDuel", canvas, active: false);
		mf.scrDuelP1 = Obj("scrDuelP1", canvas, active: false);
		mf.imgPreviewLevel1P = Add<Image>("imgPreviewLevel1P", mf.scrDuelP1);
		mf.txtLevelNameP1 = Add<Text>("txtLevelNameP1", mf.scrDuelP1);
		mf.txtLevelCounterP1 = Add<Text>("txtLevelCounterP1", mf.scrDuelP1);
		mf.scrDuelP2 = Obj("scrDuelP2", canvas, active: false);
		mf.imgPreviewLevel2P = Add<Image>("imgPreviewLevel2P", mf.scrDuelP2);
		mf.txtLevelNameP2 = Add<Text>("txtLevelNameP2", mf.scrDuelP2);
		mf.txtLevelCounterP2 = Add<Text>("txtLevelCounterP2", mf.scrDuelP2);
		mf.scrSettings = Obj("scrSettings", canvas, active: false);
		mf.btnSoundOn = Obj("btnSoundOn", mf.scrSettings);
		mf.btnSoundOff = Obj("btnSoundOff", mf.scrSettings);
		mf.btnVibroOn = Obj("btnVibroOn", mf.scrSettings);
		mf.btnVibroOff = Obj("btnVibroOff", mf.scrSettings);
		mf.scrExit = Obj("scrExit", canvas, active: false);
		mf.scrLoading = Obj("scrLoading", canvas, active: false);
		// Nine level names in scene order 1 to 9. Each preview sprite is named after the matching
		// scene name.
		mf.pvpLevelName = new[] { "Matrix", "Cube", "PacMan", "Street", "Quake", "Battle Room", "Underwater", "Soccer", "Circle" };
		mf.pvpLevelSprite = new Sprite[9];
		for (int i = 0; i < 9; i++) mf.pvpLevelSprite[i] = Spr(names[i + 1]);
	}

	static GameObject MainCamera(float size)
	{
		var cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		// The camera sits at z -10 so that objects built at z 0 lie in front of it.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = size;
		return cam;
	}

	// A flat stone wall: the edge of a huge circle.
	static void Wall(GameObject parent, string name, float x, float y)
	{
		// Each wall is a circle of radius 100 whose centre is pushed 100 outward along each
		// nonzero coordinate, so its edge lies on the given point. The floor at y = -H/2, for
		// example, is centred at -H/2 - 100. Math.Sign(0) is 0, so the other axis stays centred.
		const float R = 100;
		var g = Obj(name, parent, x + Math.Sign(x) * R, y + Math.Sign(y) * R);
		Col(g, R);
		g.AddComponent<MaterialType>().type = 4;
	}
	/// <summary>
	/// With right set to false the right wall is left out.
	/// </summary>
	static GameObject Walls(string name, GameObject parent, float x, float y, bool right = true)
	{
		var g = Obj(name, parent, x, y);
		Wall(g, "Floor", 0, -H / 2);
		Wall(g, "Ceiling", 0, H / 2);
		Wall(g, "WallLf", -W / 2, 0);
		if (right) Wall(g, "WallRt", W / 2, 0);
		return g;
	}

	// A gate of the garbage chute: a column of circle colliders on x = bars from the chute's floor to its roof.
	static GameObject Gate(string name, GameObject chute, float x, float bars)
	{
		// The gate sprite sits at (x, -3) in the chute. Each bar is placed at local x = bars - x,
		// which puts it at x = bars in the chute.
		var g = Sr(name, chute, x, -3).gameObject;
		// y steps from -9 to 9 by 1.5, giving 13 bars of radius 1. Relative to the gate's -3 they
		// run from y -12 to 6 in the chute.
		for (float y = -9; y <= 9; y += 1.5f) Col(Obj("Bar", g, bars - x, y), 1);
		return g;
	}

	// ---- scenes 1 to 10: what every arena holds, then the arena's own objects ----
	static void Level(int n)
	{
		Prefabs();
		// The story is 7 wide; each arena is 1.125 times its orthographic size. Scene 1 gives W of
		// about 6.0 and H of 10.66.
		W = n == 10 ? 7 : 1.125f * maxOrtho[n];
		H = 2 * maxOrtho[n];
		var level = Obj("Level");
		var frame = Obj("Frame", level);
		// Story looks these two corners up by name.
		Obj("Lf_Top", frame, -W / 2, H / 2);
		Obj("Rt_Bottom", frame, W / 2, -H / 2);
		var spawn = Obj("Spawn", level);
		// The spawn points sit at quarter offsets from the middle, and Spawn_Player2 and
		// Spawn_Bot2 share the point (W/4, H/4).
		Obj("Spawn_Player1", spawn, -W / 4, -H / 4);
		Obj("Spawn_Player2", spawn, W / 4, H / 4);
		Obj("Spawn_Bot1", spawn, W / 4, -H / 4);
		Obj("Spawn_Bot2", spawn, W / 4, H / 4);
		Obj("Spawn_Bot3", spawn, -W / 4, H / 4);
		Obj("Spawn_Bot4", spawn, 0, H / 3);
		var walls = Walls("Colliders", level, 0, 0);
		var setup = Add<SetupLevel>("SetupLevel");
		setup.levelName = names[n];
		setup.aiCastFilter = 1;
		var cam = MainCamera(maxOrtho[n]);
		cam.AddComponent<UpdateCamera>();
		// As a child of the camera at its origin, the backdrop moves with the camera.
		Sr("Backdrop", cam, 0, 0).gameObject.AddComponent<UpdateCameraSprite>();
		// Four waypoints at a third of the arena's size out from the middle in each direction, the
		// points AI falls back on when its way is blocked.
		Add<Waypoint>("Waypoint1", level, -W / 3, 0); Add<Waypoint>("Waypoint2", level, W / 3, 0);
		Add<Waypoint>("Waypoint3", level, 0, H / 3); Add<Waypoint>("Waypoint4", level, 0, -H / 3);
		var fps = Obj("FPS");
		fps.AddComponent<GUIText>();
		fps.AddComponent<Fps>();
		var ambient = Obj("Ambient");
		Snd(ambient, true, true);
		ambient.AddComponent<PauseSound>();
		var prop = Sr("Prop", level, -W / 4, H / 3).gameObject;
		Body(prop);
		Col(prop, 0.2f);
		prop.AddComponent<AddRandomForce>();
		var fx = Obj("LevelEffects");

		switch (n)
		{
			case 2:
				fx.AddComponent<LevelCubeEffects>().gLight = Sr("GravityLight", fx);
				break;
			case 3:
				// Each teleport sits 0.5 inside its side wall, and each points at the other.
				var tl = Add<PacManTeleport>("TeleportLf", level, -W / 2 + 0.5f, 0);
				var tr = Add<PacManTeleport>("TeleportRt", level, W / 2 - 0.5f, 0);
				Col(tl.gameObject, 0.5f, true); Col(tr.gameObject, 0.5f, true);
				tl.seqTeleport = tr.transform; tr.seqTeleport = tl.transform;
				tl.rootName = tr.rootName = "";
				break;
			case 4:
				var hydrant = Sr("FireHydrant", level, W / 3, -H / 2 + 0.3f).gameObject;
				// Mass 1000.
				Body(hydrant, 1000);
				Col(hydrant, 0.3f);
				hydrant.AddComponent<Hydrant>().fountain = fountain;
				var puddle = Sr("Puddle", level, 0, -H / 2 + 0.1f).gameObject;
				Col(puddle, 0.4f);
				puddle.AddComponent<UpdatePuddle>().splash = splash;
				for (int i = 0; i < 2; i++)
				{
					var barrel = Sr("BarrelExplosive", null, -W / 3 + i * 0.7f, -H / 2 + 0.4f).gameObject; // not under Level, as the ball
					Body(barrel, 5);
					Col(barrel, 0.35f);
					barrel.AddComponent<BarrelExplosive>();
				}
				var bench = Sr("Bench", level, 0, -H / 2 + 1.5f).gameObject;
				Col(bench, 0.3f);
				bench.AddComponent<MaterialType>().type = 1;
				break;
			case 5:
				var q = fx.AddComponent<LevelQuakeEffects>();
				q.star = Sr("Star", fx, 0, H / 3).gameObject;
				q.starLight = Sr("StarLight", fx, 0, H / 3);
				q.starLight2 = Sr("StarLight2", fx, 0, H / 3);
				q.demonLight = Sr("DemonLight", fx, -W / 3, H / 4);
				q.demon2Light = Sr("Demon2Light", fx, W / 3, H / 4);
				var pad1 = Add<QuakeJumpPadTrigger>("JumpPad1", level, -W / 3, -H / 2 + 0.3f);
				var pad2 = Add<QuakeJumpPadTrigger>("JumpPad2", level, W / 3, -H / 2 + 0.3f);
				Col(pad1.gameObject, 0.4f, true); Col(pad2.gameObject, 0.4f, true);
				// The second pad is turned 90 degrees about z.
				pad2.transform.eulerAngles = new Vector3(0, 0, 90);
				q.jumpPadRing = Sr("JumpPadRing", pad1.gameObject); q.jumpPadLight = Sr("JumpPadLight", pad1.gameObject);
				q.jumpPad2Ring = Sr("JumpPad2Ring", pad2.gameObject); q.jumpPad2Light = Sr("JumpPad2Light", pad2.gameObject);
				break;
			case 6:
				fx.AddComponent<LevelBattleRoomEffects>().earthBG = Sr("EarthBG", fx).gameObject;
				var nebula = Sr("Nebula", fx, W / 4, H / 4).gameObject.AddComponent<UpdateNebula>();
				nebula.sun = Sr("Sun", fx, -W / 4, H / 3).gameObject;
				Sr("Halo", fx, -W / 4, H / 3).gameObject.AddComponent<UpdateHalo>();
				break;
			case 7:
				fx.AddComponent<LevelUnderwaterEffects>();
				break;
			case 8:
				var ball = Sr("SoccerBall").gameObject; // not under Level: the stand-in keeps bodies under one root apart
				Body(ball, 0.5f);
				Col(ball, 0.25f);
				var soccer = fx.AddComponent<LevelSoccerEffects>();
				soccer.soccerBall = ball.AddComponent<SoccerBall>();
				soccer.scoreP1TextMesh = Add<TextMesh>("ScoreP1", fx, -1, H / 3);
				soccer.scoreP2TextMesh = Add<TextMesh>("ScoreP2", fx, 1, H / 3);
				soccer.scoreP1TextMesh2 = Add<TextMesh>("ScoreP1_2", fx, -1, -H / 3);
				soccer.scoreP2TextMesh2 = Add<TextMesh>("ScoreP2_2", fx, 1, -H / 3);
				for (int i = 1; i <= 2; i++)
				{
					// Gate1 is on the left and Gate2 on the right, each 0.5 inside the side wall
					// and 1 above the floor.
					var gate = Add<SoccerGateTrigger>("Gate" + i, level, (i == 1 ? -1 : 1) * (W / 2 - 0.5f), -H / 2 + 1);
					Col(gate.gameObject, 0.6f, true);
					gate.gateNum = i;
					gate.soccerEffects = soccer;
				}
				break;
			case 9:
				var field = Add<EnergyField>("EnergyField", level);
				Snd(field.gameObject, true, true);
				field.triggerAudio = Snd(Obj("TriggerAudio", field.gameObject), true);
				field.contactLight = Sr("ContactLight", field.gameObject).gameObject;
				field.contactLight.SetActive(false);
				// A mask holding only layer 8.
				field.castFilter = 1 << 8;
				// The developers' test scripts, on a sprite of their own.
				var test = Sr("Tests", level, W / 3, -H / 3).gameObject;
				test.AddComponent<TestBounds>();
				test.AddComponent<TestVelocity>();
				test.AddComponent<TestVibration>();
				test.AddComponent<HingeJoint>();
				test.AddComponent<TestCollision>();
				Obj("Joint", test).AddComponent<SetJointPosition>();
				break;
			case 10:
				Story(level, frame, walls);
				break;
		}
	}

	// The story: screens W wide one after another; from screen 17 a step up, from 25 the UFO's level, 33 the boss and the gateway.
	static void Story(GameObject level, GameObject frame, GameObject walls)
	{
		var sc = Add<StoryController>("StoryController");
		sc.levelFrame = frame.transform;
		sc.frame_Lf_Top = frame.transform.Find("Lf_Top");
		sc.frame_Rt_Bottom = frame.transform.Find("Rt_Bottom");
		sc.levelColliders = walls.transform;
		// The boss screen is the 33rd one: x 231 with W = 7, and 50 units up.
		float bossX = 33 * W, bossY = 50;
		// The boss walls are centred one screen to the left of bossX, at x 224, and have no right
		// wall.
		sc.bossLevelColliders = Walls("BossColliders", level, bossX - W, bossY, false).transform;
		// BossCollider1 stands at x 227 and BossCollider2 at (234.5, 56.2), with H = 12.4; both
		// start inactive.
		sc.bossCollider1 = Obj("BossCollider1", level, bossX - W / 2 - 0.5f, bossY, false);
		Col(sc.bossCollider1, 0.5f);
		sc.bossCollider2 = Obj("BossCollider2", level, bossX + W / 2, bossY + H / 2, false);
		Col(sc.bossCollider2, 0.5f);
		sc.bossItems = new[] { Sr("BossLight1", level, bossX - 1, bossY + 3).gameObject, Sr("BossLight2", level, bossX + 1, bossY + 3).gameObject };
		sc.level_3_01Front = Sr("Level_3_01Front", level, 17 * W, 4.2f).gameObject;
		// 23.5 screens along, x 164.5.
		sc.ufoTeleport = Add<UFOTeleport>("UFOTeleport", level, 23.5f * W, 1);
		Col(sc.ufoTeleport.gameObject, 4, true); // the beam, from the floor of screens 17 to 24 up
		sc.ambientSound = new AudioSource[5];
		for (int i = 0; i < 5; i++) sc.ambientSound[i] = Snd(Obj("AmbientSound" + i, level), true);
		sc.canvas = Obj("Canvas", null, 0, 0, false);
		sc.eventSystem = Obj("EventSystem", null, 0, 0, false);
		sc.menuScreenGameOver = Obj("GameOverMenu", sc.canvas, active: false);
		sc.menuScreenQuitToMainMenu = Obj("Pause16", sc.canvas, active: false);
		sc.menuScreenGameEnded = Obj("Story666", sc.canvas, active: false);
		Add<MenuFuncs>("StoryMenuController");

		// Placed at (246.5, 53), so the inner gates' bars at -4.24 land on x 242.26 and the outer
		// gate's on 250.5.
		var ge = Add<GarbageEmitter>("GarbageEmitter", level, bossX + 15.5f, bossY + 3); // the top of the garbage chute
		Col(ge.gameObject, 6, true);
		// The gateway point is 4 right of the emitter and 3 below it, at (250.5, 50).
		ge.gatewayPoint = Obj("GatewayPoint", ge.gameObject, 4, -3).transform;
		// the inner gates' bars stand on x 242.26, the line StoryController.CheckPositions counts a fighter shut in by
		ge.gateInner0 = Gate("GateInner0", ge.gameObject, -4, -4.24f);
		ge.gateInner1 = Gate("GateInner1", ge.gameObject, -3.5f, -4.24f);
		ge.gateOuter = Gate("GateOuter", ge.gameObject, 4, 4);
		ge.castMask = 1 << 8;
		ge.vacuumWind = Snd(Obj("VacuumWind", ge.gameObject), true);
		ge.gateTimer = Snd(Obj("GateTimer", ge.gameObject), true);
		ge.windPlane = Sr("WindPlane", ge.gameObject);
		sc.garbageEmitter = ge;

		// Spawn point i stands at x = i * W + 1.5. Its y is -1 for screens 1 to 16, 3.2 for 17 to
		// 24 and 49 for 25 to 33, so point 33 is at (232.5, 49).
		for (int i = 1; i <= 33; i++)
			Add<SpawnPoint>("SpawnPoint" + i, level, i * W + 1.5f, i > 24 ? bossY - 1 : i > 16 ? 3.2f : -1).id = i;
	}
}

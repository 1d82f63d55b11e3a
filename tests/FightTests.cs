// Arena setup, player control, bots, fighting, round end and camera, then the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : Game
{
	static Transform Head(string name) { return Fighter(name).head.transform; }
	/// <summary>
	/// Matches by prefix, so any clip whose name starts with the given one counts.
	/// </summary>
	static bool Sound(string clip) { return Engine.SceneObjects().Any(o => o.name == "SndSource" && o.GetComponent<AudioSource>().clip.name.StartsWith(clip)); }
	/// <summary>
	/// True only if every rigidbody part carries T and none still has GravityDefault; with no
	/// rigidbody part it is true.
	/// </summary>
	static bool Has<T>(string name) where T : Component { return Fighter(name).transform.Cast<Transform>().Where(t => t.GetComponent<Rigidbody2D>()).All(t => t.GetComponent<T>() && !t.GetComponent<GravityDefault>()); }

	// Job 4: the arena takes the menu's parameters and its bounds, makes the fighters at the spawns, gives them its gravity.
	[Fact]
	public void ArenaSetup()
	{
		Duel(1, 2, 2);
		// Arena 1 against two bots on difficulty 2 gives game mode 1, the duel against bots.
		Assert.Equal(new[] { 1, 1, 2, 2 }, new[] { Globals.levelNum, Globals.gameMode, Globals.difficulty, Globals.botsNum });
		Assert.Equal(-3, Globals.levelRect.xMin, 2);
		Assert.Equal(10.66, Globals.levelRect.height, 2);
		Assert.Equal(new[] { "Player1", "Bot1", "Bot2" }, Stickman.collection.Select(s => s.name));
		Assert.Equal(Find("Level/Spawn/Spawn_Bot2").transform.position.x, Fighter("Bot2").transform.position.x, 1);
		Assert.True(Has<GravityMatrix>("Player1") && Has<GravityMatrix>("Bot2"));
		// Duel starts from the main menu's buttons, so each arena must be left before the next
		// one.
		Quit();
		Duel(2, 0);
		Assert.Equal(new[] { "Player1", "Player2" }, Stickman.collection.Select(s => s.name));
		Assert.True(Has<GravityCube>("Player2"));
		Quit();
		Story();
		Assert.True(Has<GravityStoryLevel_1>("Player1"));
		Assert.Equal(0, Engine.exceptions);
	}

	// Job 5: arrow keys and touch types 1-3 push Player1 sideways; Player2's mirrored gestures push it the other way; a held key stops at the wall, and the fighter leaves it at once.
	[Fact]
	public void PlayerControl()
	{
		Duel(4, 0);
		Assert.True(Moved("Player1", () => { Engine.SetKey(KeyCode.RightArrow, true); Frames(4); Engine.SetKey(KeyCode.RightArrow, false); }) > 0.2f);
		// per type, a to b in GUI points: joystick dragged right, right button held, touch right of the mark
		var gestures = new[] { new[] { 360f, 1000, 460, 1000 }, new[] { 256f, 1216, 256, 1216 }, new[] { 600f, 1088, 600, 1088 } };
		for (int t = 0; t < 3; t++)
		{
			// Both players are set to the same type so each gesture below is read the same way for
			// each.
			Settings.ctrlTypeP1 = Settings.ctrlTypeP2 = t;
			var g = gestures[t];
			Assert.True(Moved("Player1", () => Drag(g[0], g[1], g[2], g[3])) > 0.2f, "type " + t);
			// Mirrored through the screen's centre, x to 720 - x and y to 1280 - y: 360,1000
			// becomes 360,280.
			Assert.True(Moved("Player2", () => Drag(720 - g[0], 1280 - g[1], 720 - g[2], 1280 - g[3])) < -0.2f, "P2 type " + t);
		}
		Engine.SetKey(KeyCode.RightArrow, true);
		// Long enough for a held key to carry the fighter to the right wall.
		Frames(600);
		Assert.True(Head("Player1").position.x < Globals.levelRT);
		float x = Head("Player1").position.x;
		Engine.SetKey(KeyCode.RightArrow, false);
		Engine.SetKey(KeyCode.LeftArrow, true);
		Frames(10);
		// Ten frames back must cover more than 0.5, so a fighter stuck at the wall fails.
		Assert.True(Head("Player1").position.x < x - 0.5f);
		Assert.Equal(0, Engine.exceptions);
	}
	// How far the fighter went right, asserting it kept its height.
	static float Moved(string name, System.Action act)
	{
		var a = Head(name).position;
		act();
		// Lets the push play out before the distance is measured.
		Frames(30);
		// A push that lifts or drops the head fails here.
		Assert.Equal(a.y, Head(name).position.y, 2);
		return Head(name).position.x - a.x;
	}
	/// <summary>
	/// The second touch is Moved when b differs from a, Stationary otherwise, so one helper serves
	/// drags and holds.
	/// </summary>
	static void Drag(float ax, float ay, float bx, float by) { Touch(ax, ay); Touch(bx, by); Frames(4); Lift(); }

	// Job 6: a bot goes for the player and hits it, harder on a higher difficulty.
	[Fact]
	public void Bots()
	{
		Duel(4, 1, 1);
		float d = Vector2.Distance(Head("Bot1").position, Head("Player1").position);
		Frames(100);
		Assert.True(Vector2.Distance(Head("Bot1").position, Head("Player1").position) < d / 2);
		// Measured over the same 100 frames as the difficulty 3 run below.
		float hurt = 1 - Fighter("Player1").life;
		Quit();
		Duel(4, 1, 3);
		Frames(100);
		// hurt > 0 keeps the doubling check from holding when no damage is done at all.
		Assert.True(hurt > 0 && 1 - Fighter("Player1").life > 2 * hurt);
		Assert.Equal(0, Engine.exceptions);
	}

	// Job 7: Player1 walks into Player2: fist on body takes life and draws blood, heads knock with a bell.
	[Fact]
	public void Fighting()
	{
		Duel(4, 0);
		// Set 1.5 right and 0.3 lower so the fist meets the body rather than the head.
		Head("Player2").position = Head("Player1").position + new Vector3(1.5f, -0.3f, 0);
		Frames(2);
		Engine.SetKey(KeyCode.RightArrow, true);
		Frames(30);
		Assert.True(Fighter("Player2").life < 1 && Count("BloodParticle") > 0);
		// Level and 0.8 apart, so the heads meet.
		Head("Player2").position = Head("Player1").position + new Vector3(0.8f, 0, 0);
		Frames(10);
		Assert.True(Sound("headBell"));
		Assert.Equal(0, Engine.exceptions);
	}

	// Job 10: the last bot dies: time slows to a stop, "you win" is shown, a tap starts the arena again.
	[Fact]
	public void RoundEnd()
	{
		Duel(4, 1);
		Fighter("Bot1").life = 0;
		Frames(60);
		// Slowed but not yet stopped after 60 frames.
		Assert.InRange(Time.timeScale, 0.01f, 0.39f);
		Frames(90);
		Assert.True(Globals.gameOver && Time.timeScale == 0 && Drawn("texYouWin") && !Drawn("texYouLose"));
		Tap(360, 640);
		Frames(3);
		// The restart revives Bot1 at full life.
		Assert.True(!Globals.gameOver && Time.timeScale == 1 && Fighter("Bot1").life == 1 && Fighter("Bot1").state == "Alive");
		Assert.Equal(0, Engine.exceptions);
	}

	// Job 12: the camera frames both fighters, zooms in as they close, stays inside the arena; backdrop and loudness follow the zoom.
	[Fact]
	public void Camera()
	{
		Duel(4, 1);
		var cam = UnityEngine.Camera.main;
		Assert.Equal((Head("Player1").position.x + Head("Bot1").position.x) / 2, cam.transform.position.x, 2);
		float size = cam.orthographicSize, loud = Globals.loudSound;
		Frames(60);
		Assert.True(cam.orthographicSize < size && Globals.loudSound > loud);
		// The left screen edge sits exactly on the arena's left bound, so the zoom is held inside
		// it.
		Assert.Equal(Globals.levelLF, cam.ScreenToWorldPoint(Vector3.zero).x, 2);
		Assert.Equal(2 * cam.orthographicSize, Find("Main Camera/Backdrop").transform.localScale.x, 3);
		Assert.Equal(0, Engine.exceptions);
	}

	// A collision of a's collider with b's as the stand-in reports it to a, after a moved d in the last fixed step.
	static void Hit(dynamic a, string b, float d)
	{
		var c = Get<CircleCollider2D>(b);
		// The other object is the rigidbody's owner when the collider has one, else the collider's
		// own.
		var go = c.attachedRigidbody ? c.attachedRigidbody.gameObject : c.gameObject;
		// The first step records the start; moving d and stepping again makes the last fixed step
		// cover d.
		a.FixedUpdate();
		a.transform.position += new Vector3(d, 0, 0);
		a.FixedUpdate();
		a.OnCollisionEnter2D(new Collision2D { collider = c, rigidbody = c.attachedRigidbody, gameObject = go, transform = go.transform,
			contacts = new[] { new ContactPoint2D { point = c.transform.position, collider = c, otherCollider = (Collider2D)a.GetComponent(typeof(CircleCollider2D)) } } });
	}
	// The life a punch of the hammer at speed d takes from the target's fighter.
	static float Punch(string hammer, string target, float d)
	{
		var h = Get<UpdatePunch>(hammer);
		var man = Find(target).transform.root.GetComponent<Stickman>();
		float life = man.life;
		// Reset before each hit so an earlier punch's timer does not carry into this one.
		h.timer = -9;
		Hit(h, target, d);
		return life - man.life;
	}

	// UpdatePunch: block on a hammer; hits take 0.02/0.04/0.08 x power (a bot's is the difficulty); bots spare bots; a boss only via its window.
	[Fact]
	public void PunchBands()
	{
		Duel(4, 2, 1);
		// Set after setup so bot punches use power 3: 0.08 x 3 = 0.24 below.
		Globals.difficulty = 3;
		Assert.Equal(0, Punch("Player1/RForearm/Hammer", "Bot1/LForearm/Hammer", 0.5f));
		Assert.True(Sound("block") && !Sound("weakKick"));
		// Player power 1: speed 0.06 takes 0.02, 0.24 takes 0.04, 0.5 takes 0.08.
		Assert.Equal(0.02f, Punch("Player1/RForearm/Hammer", "Bot1/Body", 0.06f), 4);
		Assert.Equal(0.04f, Punch("Player1/RForearm/Hammer", "Bot1/Body", 0.24f), 4);
		Assert.Equal(0.08f, Punch("Player1/RForearm/Hammer", "Bot1/Head", 0.5f), 4);
		Assert.Equal(0.24f, Punch("Bot1/RLeg/Hammer", "Player1/Body", 0.5f), 4);
		Assert.Equal(0, Punch("Bot1/RForearm/Hammer", "Bot2/Body", 0.5f));
		var boss = (GameObject)Object.Instantiate(Globals.data.stickmanExo);
		boss.name = "Boss";
		boss.GetComponent<Stickman>().type = "Boss";
		Assert.Equal(0, Punch("Player1/RForearm/Hammer", "Boss/Head", 0.5f));
		Assert.Equal(0, Punch("Player1/RForearm/Hammer", "Boss/Body/Window", 0.1f));
		Assert.Equal(0.1f, Punch("Player1/RForearm/Hammer", "Boss/Body/Window", 0.5f), 4);
		Assert.Equal(0, Engine.exceptions);
	}

	// HeadCollider: fast head-butts ring and rest both heads, slow or bot-on-bot ones don't; stone hurts a head; wood dusts under a hammer.
	[Fact]
	public void HeadButtsAndMaterials()
	{
		Duel(4, 2);
		var p1 = Get<HeadCollider>("Player1/Head");
		var b1 = Get<HeadCollider>("Bot1/Head");
		// Too slow: both flags stay and no bell rings.
		Hit(p1, "Bot1/Head", 0.05f);
		// Bot on bot does not ring even at speed 0.5.
		Hit(b1, "Bot2/Head", 0.5f);
		Assert.True(p1.colFlag && b1.colFlag && !Sound("headBell"));
		Hit(p1, "Bot1/Head", 0.2f);
		Assert.True(!p1.colFlag && !b1.colFlag && Sound("headBell"));
		var b2 = Get<HeadCollider>("Bot2/Head");
		Hit(b2, "Level/Colliders/Floor", 0.5f);
		Assert.True(Sound("concreteImpact"));
		// A stone hit costs the head 0.005: 1 becomes 0.995.
		Assert.Equal(0.995f, Fighter("Bot2").life, 4);
		Hit(Get<UpdatePunch>("Player1/RForearm/Hammer"), "Bench", 0.5f);
		Assert.Equal(1, Count("DustParticle"));
		Assert.Equal(0, Engine.exceptions);
	}

	// Globals: in a duel a dead player or no living bot ends the round; with two players only a dead player; not in the story.
	[Fact]
	public void GameOverByMode()
	{
		Duel(4, 1);
		var over = new System.Collections.Generic.List<bool>();
		foreach (var (mode, dead) in new[] { (1, ""), (1, "Bot1"), (1, "Player1"), (2, "Bot1"), (2, "Player1"), (3, "Player1") })
		{
			Globals.gameMode = mode;
			foreach (var s in Stickman.collection) s.state = s.name == dead ? "Dead" : "Alive";
			Frames(1);
			// GameOver appears on GameController only when the round has ended.
			var g = Find("GameController").GetComponent<GameOver>();
			// A component converts to bool as a presence check, so this records whether GameOver
			// was added.
			over.Add(g);
			// Removed and the round revived in mode 1 so the next case starts without it.
			Object.Destroy(g);
			foreach (var s in Stickman.collection) s.state = "Alive";
			Globals.gameMode = 1;
			Frames(1);
		}
		Assert.Equal(new[] { false, true, true, false, true, false }, over);
	}

	// GameMenu: in a two-player duel the one with less life (Player1 on a draw) loses; Player2's result is drawn turned round.
	[Fact]
	public void TwoPlayerResult()
	{
		Duel(4, 0);
		// Forced so GameMenu draws the results every frame while the lives change.
		Globals.gameOver = true;
		foreach (var (p1, p2, p1Wins) in new[] { (0.5f, 0.3f, true), (0.3f, 0.5f, false), (0.4f, 0.4f, false) })
		{
			Fighter("Player1").life = p1;
			Fighter("Player2").life = p2;
			Frames(1);
			// Player1's result is in the lower half, Player2's in the upper; the 0.4 draw counts
			// as Player1 losing.
			Assert.True(Shown(p1Wins ? "texYouWin" : "texYouLose", false) && Shown(p1Wins ? "texYouLose" : "texYouWin", true));
			Assert.False(Shown(p1Wins ? "texYouLose" : "texYouWin", false));
		}
	}
	/// <summary>
	/// Top means the centre lies above 640, half of the 1280-point screen.
	/// </summary>
	static bool Shown(string texture, bool top) { return Engine.drawn.Any(d => d.texture && d.texture.name == texture && d.rect.center.y < 640 == top); }

	// AI: a paused bot (or a paused game) doesn't move; with the way blocked it goes by the nearest waypoint that sees the player.
	[Fact]
	public void AiPauseAndDetour()
	{
		Duel(4, 1);
		var ai = Find("Bot1").GetComponent<AI>();
		var head = Fighter("Bot1").head.rigidbody2D;
		ai.paused = true;
		// Zeroed so any later velocity comes from the AI alone.
		head.velocity = Vector2.zero;
		Frames(3);
		Assert.Equal(Vector2.zero, head.velocity);
		ai.paused = false;
		Globals.paused = true;
		Frames(3);
		Assert.Equal(Vector2.zero, head.velocity);
		Globals.paused = false;
		Frames(2);
		// With the way open the bot heads left, level, at the player.
		Assert.True(head.velocity.x < 0 && Mathf.Abs(head.velocity.y) < 0.01f);
		var wall = new GameObject("Wall");
		wall.transform.position = (Head("Player1").position + Head("Bot1").position) / 2 + new Vector3(0, 0.5f, 0);
		wall.AddComponent<CircleCollider2D>().radius = 0.7f; // hides the player from the bot and from the nearest waypoint, Waypoint2
		head.velocity = Vector2.zero;
		Frames(2);
		var to = (Vector2)(Find("Waypoint4").transform.position - Head("Bot1").position);
		// Within 5 degrees of the line to Waypoint4.
		Assert.True(Vector2.Angle(head.velocity, to) < 5);
		Assert.Equal(0, Engine.exceptions);
	}
}

// The world's jobs: effects, explosions, the story, the arenas' own objects, the HUD; then the rules they rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Game
{
	static StoryController Sc { get { return Globals.storyController; } }
	/// <summary>
	/// Returns null when the component is absent; the asserts rely on Unity's bool conversion of
	/// that.
	/// </summary>
	static T C<T>(GameObject g) where T : Component { return (T)g.GetComponent(typeof(T)); }
	static T C<T>(Component c) where T : Component { return (T)c.GetComponent(typeof(T)); }
	static Stickman Bot() { return Stickman.collection.FirstOrDefault(s => s.type == "Bot"); }
	/// <summary>
	/// Matches one saved int entry exactly, as a tab-separated line "i", key, value, in the file
	/// named by PLAYERPREFS_PATH. A different value for the same key does not match.
	/// </summary>
	static bool Saved(string key, int v) { return File.ReadAllLines(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")).Contains("i\t" + key + "\t" + v); }
	/// <summary>
	/// Stops after max frames even when done never turns true. It does not fail by itself; the
	/// caller's next assertion does.
	/// </summary>
	static void Until(Func<bool> done, int max = 900) { for (int i = 0; i < max && !done(); i++) Frames(1); }
	/// <summary>
	/// Shifts the whole root by the centre's offset, so the limbs keep their shape. The centre
	/// lands at (x, y) with z 0.
	/// </summary>
	static void Place(Stickman s, float x, float y) { s.root.position += new Vector3(x, y) - s.center.position; }
	static void Put(GameObject g, Vector3 at) { g.transform.position = at; }
	// The player steps onto the story's next screen.
	static void Reach(Stickman p) { Place(p, Sc.progress * Globals.levelWidth + 1, p.center.position.y); Frames(10); }
	// Back to the main menu, then a duel of two players on arena n.
	static void Arena(int n) { Quit(); Duel(n, 0); }
	// A saved story continued at screen 32, walked on to the boss.
	static Stickman Boss()
	{
		// Written before Story(false) so the continued game reads screen 32.
		PlayerPrefs.SetInt("StoryLevel", 32);
		Story(false);
		Engine.SetKey(KeyCode.RightArrow, true);
		// The key is held only until the boss exists, so the player stops before reaching it.
		Until(() => Sc.bossBot);
		Engine.SetKey(KeyCode.RightArrow, false);
		Frames(1);
		return Sc.bossBot;
	}

	// Effects: each factory's object appears with its updater, and the passing ones remove themselves.
	[Fact]
	public void EffectsFactory()
	{
		Duel(1, 0);
		var fx = Globals.effects;
		var head = Fighter("Player1").head;
		var before = Engine.SceneObjects().ToList();
		for (int i = 0; i < 3; i++) Effects.CreateSticker(fx.stickerCrash, Vector2.zero, i, 0);
		Effects.CreateDust(fx.woodDustSpr, Color.white, Vector2.zero, 1);
		Effects.CreateBlood(fx.bloodSpr, Vector2.zero);
		Effects.CreateBlockDust(fx.blockSpr, Vector2.zero);
		Effects.AddPainPoint(fx.painSpr, head.transform.position, head);
		Effects.CreateWaterBubble(fx.waterBubbleSpr, Vector2.zero, 0.1f);
		Effects.CreateFish(fx.fishSpr[1], Vector2.zero, 1);
		var shadow = Effects.CreateShadowSpot(fx.shadowSpot, Vector2.zero);
		var hole = Effects.CreateWormhole(new Vector2(1, 1));
		Effects.PlaySound(fx.gong[0], Vector2.zero, 0, 1, 1);
		UnityEngine.Object.Instantiate(fx.explosionAnim);
		Frames(2);
		// Shadow and fish are left out because they stay. Everything else created since the
		// snapshot must be gone after 150 frames.
		var passing = Engine.SceneObjects().Except(before).Where(o => o != shadow && o.name != "Fish").ToList();
		var stickers = Engine.SceneObjects().Where(o => o.name == "Sticker").ToList();
		// Relies on scene order following creation order, so sticker i gets UpdateSticker i.
		Assert.True(C<UpdateSticker0>(stickers[0]) && C<UpdateSticker1>(stickers[1]) && C<UpdateSticker2>(stickers[2]));
		Assert.True(C<UpdateDustParticle>(Find("DustParticle")) && C<UpdateBlood>(Find("BloodParticle")) && C<UpdateBlood>(Find("BlockDustParticle")));
		Assert.Equal(head.transform, Find("PainPoint").transform.parent);
		Assert.True(C<UpdateWaterBubble>(Find("WaterBubble")) && C<Fish>(Find("Fish")).type == 1);
		Assert.Equal(new Color(0, 0, 0, 0.5f), C<SpriteRenderer>(shadow).color);
		Assert.True(C<AudioSource>(hole).isPlaying && C<AudioSource>(Find("SndSource")).isPlaying);
		Assert.Equal(1, Count("ExplosionAnim(Clone)"));
		Frames(150);
		// A destroyed Unity object compares as false.
		Assert.True(passing.All(o => !o));
		Assert.Equal(1, Count("Shadow"));
		Assert.Equal(0, Engine.exceptions);
	}

	// Explosions: one by a hydrant breaks it into a fountain, whose sound plays and then fades, and hurts and pushes a fighter; a punch explosion pushes Player1.
	[Fact]
	public void Explosions()
	{
		Duel(4, 0);
		var p = Fighter("Player1");
		var at = Find("FireHydrant").transform.position;
		Place(p, at.x - 1, at.y + 1);
		Effects.CreateExplosion(at, 3, 3000, 0.1f);
		Frames(5);
		Assert.Null(Find("FireHydrant"));
		Assert.Equal(1, Count("Fountain(Clone)"));
		Assert.True(p.life < 1);
		Assert.True(p.head.rigidbody2D.velocity.x < 0);
		var splash = C<AudioSource>(Find("Fountain(Clone)"));
		Assert.True(splash.isPlaying && splash.volume == 1);
		Frames(630);
		Assert.True(splash.isPlaying && splash.volume < 0.5f);
		Place(p, 2, 0);
		// Zeroed so that the leftward velocity seen next comes only from the punch explosion at x
		// 2.5, right of the fighter at 2.
		p.head.rigidbody2D.velocity = Vector2.zero;
		Effects.CreatePunchExplosion(new Vector2(2.5f, 0), 1, 1000);
		Frames(2);
		Assert.True(p.head.rigidbody2D.velocity.x < 0);
		Assert.Equal(0, Count("PunchExplosion"));
		Assert.Equal(0, Engine.exceptions);
	}

	// Explosion rules: damage falls with distance and stops at the radius; only a force above 5000 sets off a barrel (a lesser one pushes it,
	// and the floor holds it), whose blast sets off the next.
	[Fact]
	public void ExplosionDamageAndBarrelChain()
	{
		Duel(4, 0);
		Stickman p1 = Fighter("Player1"), p2 = Fighter("Player2");
		Place(p1, 1, 0);
		// Both fighters sit inside the radius of 3, at distances 1 and 2.5. The nearer one must
		// lose more life.
		Place(p2, -2.5f, 0);
		Effects.CreateExplosion(Vector2.zero, 3, 100, 0.02f);
		Frames(5);
		Assert.True(1 - p1.life > 1 - p2.life && p2.life < 1);
		// Fighters are moved five units above and below so that the barrel chain cannot reach
		// them. The equal life checked at the end depends on this.
		Place(p1, 0, 5);
		Place(p2, 0, -5);
		float life = p1.life;
		var barrel = Find("BarrelExplosive");
		var at = barrel.transform.position;
		// A force of exactly 5000 must not set the barrel off; both barrels stay. The 5001 blast
		// below is the smallest force that does.
		Effects.CreateExplosion(at + new Vector3(0, 0.3f), 0.3f, 5000, 0);
		Frames(30);
		Assert.Equal(2, Count("BarrelExplosive"));
		Assert.InRange(barrel.transform.position.y, Globals.levelDN, Globals.levelUP); // pushed into the floor, which holds it
		// Barrel and velocity are reset so the 5001 blast meets the same geometry as the 5000 one.
		Put(barrel, at);
		barrel.rigidbody2D.velocity = Vector2.zero;
		Effects.CreateExplosion(at + new Vector3(0, 0.3f), 0.3f, 5001, 0);
		Frames(30);
		Assert.Equal(0, Count("BarrelExplosive"));
		Assert.Equal(life, p1.life);
		Assert.Equal(0, Engine.exceptions);
	}

	// Story: a new game at screen 1; a bot arrives through a wormhole; clearing it moves on, saves progress and drops a medkit that heals the hurt player.
	[Fact]
	public void StoryScreens()
	{
		Story();
		Assert.Equal(1, Sc.progress);
		var p = Fighter("Player1");
		Engine.SetKey(KeyCode.RightArrow, true);
		Until(() => Bot());
		Engine.SetKey(KeyCode.RightArrow, false);
		Frames(1);
		Assert.Equal(Bot().name, C<Wormhole>(Find("Wormhole")).bodyName);
		// The player is hurt before the bot is cleared, since a medkit drops only for a hurt
		// player.
		p.life = 0.5f;
		Bot().life = 0;
		Frames(2);
		Assert.Equal(2, Sc.progress);
		Assert.True(Saved("StoryLevel", 2));
		var kit = Find("MedKit(Clone)");
		Frames(90);
		Place(p, kit.transform.position.x, kit.transform.position.y);
		Frames(3);
		Assert.Equal(1f, p.life);
		Assert.Equal(0, Engine.exceptions);
	}

	// Story progress: continued from the save; each cleared screen saved; 14 and 16 skipped without a bot; a medkit only for a hurt player.
	[Fact]
	public void StoryProgress()
	{
		PlayerPrefs.SetInt("StoryLevel", 13);
		Story(false);
		var p = Fighter("Player1");
		Assert.Equal(13, Sc.progress);
		// A save of 13 starts the player between 11 and 12 level widths. With a width of 20, x
		// lies in 220..240.
		Assert.InRange(p.center.position.x, 11 * Globals.levelWidth, 12 * Globals.levelWidth);
		// Screens 13, 15, 17. From 15 on, the first Reach lands on 14 or 16, which have no bot,
		// and the second moves on to the bot screen.
		for (int screen = 13; screen <= 17; screen += 2)
		{
			if (screen > 13)
			{
				Reach(p);
				Assert.True(Sc.progress == screen && !Bot());
			}
			Reach(p);
			// Only screen 15 hurts the player, so only that clear may add a medkit.
			p.life = screen == 15 ? 0.5f : 1;
			int kits = Count("MedKit(Clone)");
			Bot().life = 0;
			Frames(2);
			Assert.Equal(screen + 1, Sc.progress);
			Assert.True(Saved("StoryLevel", screen + 1));
			Assert.Equal(kits + (screen == 15 ? 1 : 0), Count("MedKit(Clone)"));
		}
		Assert.Equal(0, Engine.exceptions);
	}

	// Walked into the UFO's beam on screen 24, Player1 is lifted with gravity off and the level's walls; the story goes on to screen 25, saved, whose wall holds.
	[Fact]
	public void UfoTeleport()
	{
		PlayerPrefs.SetInt("StoryLevel", 24);
		Story(false);
		var p = Fighter("Player1");
		Engine.SetKey(KeyCode.RightArrow, true);
		Until(() => Sc.ufoTeleport.teleportFlag);
		Assert.Equal(0, GravityStoryLevel_1.g);
		Assert.Equal(48.5f, p.center.position.y, 1);
		Assert.True(Sc.progress == 25 && Saved("StoryLevel", 25));
		Until(() => Bot());
		Frames(200);
		// A floor above 40 shows the level's walls have changed to screen 25's.
		Assert.True(p.head.transform.position.x < Globals.levelRT && Globals.levelDN > 40);
		Assert.Equal(0, Engine.exceptions);
	}

	// The boss: 32 skipped to the boss screen, the boss made with its health regenerator; the shut inner gates keep the player out;
	// the boss that the shutting gates catch is pushed into the chute, kept there and sucked out through the gateway, which ends the story and unlocks SecretLevel555.
	[Fact]
	public void StoryBossAndEnding()
	{
		var boss = Boss();
		var p = Fighter("Player1");
		Assert.Equal(33, Sc.progress);
		Assert.True(Sc.bossLevelColliders.gameObject.activeSelf && !Sc.levelColliders.gameObject.activeSelf);
		Assert.Equal("Boss", boss.type);
		Assert.True(Sc.bossHealthRegen.stickman == boss && Sc.bossHealthRegen.isActive);
		var ai = C<AI>(boss);
		Place(p, 224, 49);
		Place(boss, 242.5f, 50);
		// Paused so the boss stays where it is placed until the gates shut. The shutting must
		// unpause it.
		ai.paused = true;
		Until(() => Time.time > 4);
		Assert.False(Sc.garbageEmitter.gateInner0.activeSelf);
		Place(boss, 242.4f, 52.5f); // in the inner gates' column, right of the line the story counts by, clear of their line check
		Frames(1);
		Assert.True(Sc.garbageEmitter.gateInner0.activeSelf && C<UpdateCameraStoryEnd>(Camera.main.gameObject));
		Assert.False(Sc.bossHealthRegen.isActive || ai.paused);
		Engine.SetKey(KeyCode.RightArrow, true);
		Until(() => GarbageElement.suckIn);
		Engine.SetKey(KeyCode.RightArrow, false);
		Assert.InRange(p.head.transform.position.x, 238, Sc.garbageEmitter.gateInner0.transform.position.x);
		Assert.InRange(boss.head.rigidbody2D.velocity.magnitude, 0, 1); // its AI drives it into the gate, which holds it
		Assert.True(boss.head.transform.position.x > 241.26f);
		Until(() => Sc.menuScreenGameEnded.activeSelf);
		Assert.Equal("Dead", boss.state);
		Assert.Null(C<PlayerControl>(p));
		Assert.True(Saved("SecretLevel555", 1));
		Assert.Equal(0, Engine.exceptions);
	}

	// HealthRegenerator: a hurt boss is paused on the point, its life kept, then raised to full, then let go; its life never falls below half.
	[Fact]
	public void BossHealthRegenerator()
	{
		var boss = Boss();
		var regen = Sc.bossHealthRegen;
		var col = C<CircleCollider2D>(regen);
		var ai = C<AI>(boss);
		Place(Fighter("Player1"), 222, 49);
		boss.life = 0.6f;
		// The collider turning on marks the boss caught on the point.
		Until(() => col.enabled);
		Assert.True(ai.paused && regen.audio.isPlaying);
		Assert.Equal(0.6f, boss.life);
		Frames(90);
		Assert.InRange(boss.life, 0.61f, 0.99f);
		Frames(60);
		Assert.Equal(1f, boss.life);
		Frames(60);
		Assert.False(ai.paused || col.enabled);
		// Life is raised back to the floor of half within one frame.
		boss.life = 0.1f;
		Frames(1);
		Assert.Equal(0.5f, boss.life);
		Assert.Equal(0, Engine.exceptions);
	}

	// GarbageEmitter: gates and suction by stage, new garbage each cycle; a fighter sucked past the gateway is out and the game-over menu shows.
	[Fact]
	public void GarbageEmitterStages()
	{
		Story();
		var ge = Sc.garbageEmitter;
		Assert.Equal(50, Count("GarbageElement(Clone)"));
		Until(() => Time.time > 3.2f);
		Assert.True(ge.gateInner0.activeSelf && ge.gateOuter.activeSelf && !GarbageElement.suckIn);
		Until(() => Time.time > 6.2f);
		Assert.True(!ge.gateOuter.activeSelf && GarbageElement.suckIn && ge.vacuumWind.isPlaying);
		Until(() => Time.time > 9.2f);
		Assert.True(ge.vacuumWind.isPlaying && Sc.ambientSound[0].isPlaying); // the loops go on until stopped
		Until(() => Time.time > 9.7f);
		Assert.True(ge.gateOuter.activeSelf && !ge.gateInner0.activeSelf && !GarbageElement.suckIn && ge.gateTimer.isPlaying && !ge.vacuumWind.isPlaying);
		int before = Count("GarbageElement(Clone)");
		Until(() => Time.time > 10.2f);
		// Each cycle adds between 45 and 50 new elements; 50 are made at the start.
		Assert.InRange(Count("GarbageElement(Clone)") - before, 45, 50);
		Until(() => GarbageElement.suckIn);
		var p = Fighter("Player1");
		// x 249 lies past the gateway, so the suction takes the fighter out.
		Place(p, 249, 50);
		Until(() => Sc.menuScreenGameOver.activeSelf);
		Assert.True(p.state == "Dead" && !C<PlayerControl>(p));
		Assert.Equal(0, Engine.exceptions);
	}

	// Arena features: each arena's own objects act on the fighters.
	[Fact]
	public void ArenaFeatures()
	{
		Duel(1, 0);
		var p = Fighter("Player1");
		Assert.NotEqual(0, Find("Prop").rigidbody2D.angularVelocity);
		Place(p, 0, 3);
		Frames(10);
		Assert.True(C<GravityMatrix>(p.head) && p.head.rigidbody2D.velocity.y > 0);
		Arena(2);
		var g = GravityCube.gVector;
		Assert.Equal(1, g.magnitude);
		Frames(330);
		Assert.NotEqual(g, GravityCube.gVector);
		Arena(3);
		p = Fighter("Player1");
		// Leg-to-head offset kept so the teleport can be shown to move the body without bending
		// it.
		var leg = p.root.Find("LLeg").position - p.head.transform.position;
		Place(p, Find("TeleportLf").transform.position.x, 0);
		// At most five frames: the teleport must act almost at once.
		Until(() => p.head.transform.position.x > 0, 5);
		Assert.True(p.center.position.x > 0 && Vector3.Distance(leg, p.root.Find("LLeg").position - p.head.transform.position) < 0.1f);
		Arena(4);
		p = Fighter("Player1");
		var at = Find("FireHydrant").transform.position;
		Place(p, at.x, at.y + 1);
		// Downward speed so the fighter lands on the hydrant rather than resting on it.
		p.head.rigidbody2D.velocity = new Vector2(0, -10);
		Frames(10);
		Assert.True(Count("FireHydrant") == 0 && Count("Fountain(Clone)") > 0);
		at = Find("Puddle").transform.position;
		Place(p, at.x, at.y + 1);
		p.head.rigidbody2D.velocity = new Vector2(0, -10);
		Frames(10);
		Assert.True(Count("WaterSplash(Clone)") > 0);
		Arena(5);
		p = Fighter("Player1");
		Place(p, Find("JumpPad1").transform.position.x, Find("JumpPad1").transform.position.y + 0.5f);
		Frames(2);
		Assert.True(p.head.rigidbody2D.velocity.y > 3);
		Arena(7);
		p = Fighter("Player1");
		Assert.True(C<BubbleEmitter>(p.head) && p.head.rigidbody2D.mass == 15);
		Frames(300);
		Assert.True(Count("Fish") > 0 && Count("WaterBubble") > 0);
		Arena(8);
		Put(Find("SoccerBall"), Find("Gate1").transform.position);
		Frames(2);
		Assert.Equal("1", C<TextMesh>(Find("ScoreP2")).text);
		// Set before entering arena 9, which the story's ending unlocks.
		PlayerPrefs.SetInt("SecretLevel555", 1);
		Arena(9);
		p = Fighter("Player1");
		Place(p, 0, 0);
		Frames(2);
		var field = C<EnergyField>(Find("EnergyField"));
		Assert.True(field.contactLight.activeSelf && field.triggerAudio.isPlaying);
		Assert.Equal(0, Engine.exceptions);
	}

	// HUD and the rest: life bar colours, the palette's colour, FPS, pause sound, centre point, Data2 and the test scripts of arena 9.
	[Fact]
	public void HudAndTestScripts()
	{
		// Raised so that arena 9 can be chosen in a duel.
		Globals.maxPvPLevels = 9;
		Settings.colorP1 = 3;
		Duel(9, 0);
		var p = Fighter("Player1");
		var bar = p.head.transform.Find("LifeBar").renderer.material;
		Assert.True(bar.color.g > bar.color.r);
		p.life = 0.1f;
		Frames(40);
		Assert.True(bar.color.r > bar.color.g);
		Assert.Equal(Globals.colorList[3], C<SpriteRenderer>(p.head).color);
		Assert.StartsWith("Fps: 6", C<GUIText>(Find("FPS")).text);
		var ambient = C<AudioSource>(Find("Ambient"));
		Assert.True(ambient.isPlaying);
		Key(KeyCode.Escape);
		Assert.True(Globals.paused && !ambient.isPlaying && ambient.volume == 0);
		Key(KeyCode.Escape);
		Assert.True(!Globals.paused && ambient.isPlaying && ambient.volume == 1);
		var parts = new[] { "Head", "Body", "LArm", "RArm", "LLeg", "RLeg" }.Select(n => p.root.Find(n).localPosition).ToArray();
		// The centre sits at the mean local position of the six parts.
		Assert.True(Vector3.Distance(parts.Aggregate((a, b) => a + b) / 6, p.center.localPosition) < 0.001f);
		Assert.Equal("textureLayout", Data2.texLayout.name);
		var tests = Find("Tests");
		var hinge = C<HingeJoint>(tests);
		Assert.True(hinge.useSpring && hinge.spring.spring == 0.01f && hinge.spring.damper == 0.01f);
		Assert.Equal(TestVelocity.cnt, C<TestVelocity>(tests).check);
		var joint = tests.transform.Find("Joint");
		joint.localPosition = new Vector3(1, 1);
		var log = new StringWriter();
		var stdout = Console.Out;
		// Console output is captured to catch the test scripts' logging.
		Console.SetOut(log);
		Tap(150, 80);
		Frames(1);
		// Restored before any assert, so a failing assert leaves the real console in place.
		Console.SetOut(stdout);
		Assert.Equal(Vector3.zero, joint.localPosition);
		Assert.Contains("Vibrate", log.ToString());
		// The bound is printed with the current culture, the same as ToString here.
		Assert.Contains(tests.renderer.bounds.min.x.ToString(), log.ToString());
		Assert.Equal(0, Engine.exceptions);
	}

	// Soccer: a goal counts once while the gates are locked for 2 s; at three goals the ball is out and the loser explodes.
	[Fact]
	public void SoccerWinAtThreeGoals()
	{
		Duel(8, 0);
		var soccer = C<LevelSoccerEffects>(Find("LevelEffects"));
		var ball = Find("SoccerBall");
		var gate = Find("Gate2").transform.position;
		for (int i = 1; i <= 3; i++)
		{
			// Ball into the gate, out, and back in within four frames. The second entry falls
			// inside the 2 s lock and must not add a goal.
			Put(ball, gate);
			Frames(2);
			Put(ball, Vector3.zero);
			Frames(2);
			Put(ball, gate);
			// 130 frames let the lock run out, so the next loop's goal can count and the score
			// climbs by exactly one each pass.
			Frames(130);
			Assert.Equal(i, soccer.soccerScoreP1);
		}
		Assert.Null(C<SoccerBall>(ball));
		Assert.True(Fighter("Player2").state == "Dead" && Fighter("Player1").state == "Alive");
		Assert.Equal(0, Engine.exceptions);
	}
}

/*
 * Checks level 1 of world 1 by driving the player through the Play helpers: each test reopens the
 * level from a fresh start, then steps frames and watches scene objects found by name. The watched
 * state is position, scale, texture name, renderer, collider, rigidbody and particle emission.
 * Frames are 1/60 s, so a loop of 8 * 60 Engine.Step calls covers 8 s of game time. Every test
 * relies on the static engine state being reset by Play.Start, so none of them may run alongside
 * another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The level's objects (jobs L9–L16), each through the player's scenes.</summary>
public class LevelObjectTests
{
	[Fact]
	public void L9_FallingBoardFallsFadesAndItsFireStops()
	{
		// The wait of 2 s (instead of the default 1) lets the level finish panning in before any
		// object is tapped or measured.
		OpenLevel(null, 1, 1, 2);
		Running();
		GameObject board = GameObject.Find("FallingHellBoard");
		// The board's first child is its fire, and each of the fire's first three children carries
		// a ParticuleScript and a ParticleEmitter; tapping must switch off both collision
		// detection and emission at once.
		Transform fire = board.transform.GetChild(0);
		// The height is read before the tap so that the drop can be shown later.
		float y = board.transform.position.y;
		Play.Tap(board);
		Assert.True(board.GetComponent<FallingBoardScript>().isFalling);
		for (int i = 0; i < 3; i++)
		{
			Assert.False(fire.GetChild(i).GetComponent<ParticuleScript>().shouldDetectCollision);
			Assert.False(fire.GetChild(i).GetComponent<ParticleEmitter>().emit);
		}
		// At 0.3 s the fall and the fade must both be under way. The alpha must be strictly
		// between 0 and 1, and the stub Rigidbody only moves bodies that use gravity and are not
		// kinematic.
		Play.Do("wait 0.3");
		Assert.True(board.collider.isTrigger);
		Assert.True(board.rigidbody.useGravity);
		Assert.False(board.rigidbody.isKinematic);
		float alpha = board.renderer.material.color.a;
		Assert.True(alpha > 0 && alpha < 1, "fading: " + alpha);
		Assert.True(board.transform.position.y < y, "falling: " + board.transform.position.y);
		Play.Do("wait 1");
		// At 1.3 s after the tap the fade must be complete, with alpha exactly 0.
		Assert.Equal(0f, board.renderer.material.color.a);
		// The two checks bracket the removal: the board still exists 5.8 s after the tap (0.3 + 1
		// + 4.5) and is gone by 6.3 s.
		Play.Do("wait 4.5");
		Assert.NotNull(GameObject.Find("FallingHellBoard"));
		Play.Do("wait 0.5");
		Assert.Null(GameObject.Find("FallingHellBoard"));
	}

	/// <summary>The emitters of a board's fire children: [child][flames] = (min, max).</summary>
	static Vector2[,] Emission(GameObject board)
	{
		// There is one row per fire child present now and one column for each of the child's first
		// three emitters; x holds the minimum emission and y the maximum.
		Vector2[,] e = new Vector2[board.transform.childCount, 3];
		for (int c = 0; c < e.GetLength(0); c++)
		{
			for (int f = 0; f < 3; f++)
			{
				ParticleEmitter emitter = board.transform.GetChild(c).GetChild(f).GetComponent<ParticleEmitter>();
				e[c, f] = new Vector2(emitter.minEmission, emitter.maxEmission);
			}
		}
		return e;
	}

	[Fact]
	public void L10_BoardsBurnFromTheHighestAndTheFireGoesOut()
	{
		OpenLevel(null, 1, 1, 2);
		GameObject high = GameObject.Find("HellBoard"), low = GameObject.Find("LowerHellBoard");
		// Until steps at most 4 * 60 frames; meanwhile the lower board must still have no fire
		// children.
		Assert.True(Until(() => high.transform.childCount > 0, 4), "the highest board catches fire");
		Assert.Equal(0, low.transform.childCount);
		Assert.True(Until(() => TextureOf(high) == "BurntBoards", 4), "burnt texture");
		Assert.Equal(5, high.transform.childCount);
		// The last spread's ramp (0.8 s) is over 0.3 s later: min and max have both risen.
		Play.Do("wait 0.3");
		// Assert.Equal on Vector2 goes through IEquatable, so these emission values are compared
		// exactly, not with the approximate ==.
		Vector2[,] e = Emission(high);
		for (int c = 0; c < 5; c++)
		{
			Assert.Equal(new Vector2(10, 10), e[c, 0]);
			Assert.Equal(new Vector2(10, 15), e[c, 1]);
			Assert.Equal(new Vector2(15, 20), e[c, 2]);
		}
		// disableFire starts 0.3 s later; the first fire's three emitters are out 0.6 s after.
		Play.Do("wait 1");
		e = Emission(high);
		// The fire goes out from the first child: child 0 is at zero while child 4 still emits
		// (15, 20).
		for (int f = 0; f < 3; f++) Assert.Equal(Vector2.zero, e[0, f]);
		Assert.Equal(new Vector2(15, 20), e[4, 2]);
		Assert.Equal(0, low.transform.childCount);
		// The board has up to 7 s to lose all its fire children, and only after that must the
		// lower board have caught fire.
		Assert.True(Until(() => high.transform.childCount == 0, 7), "the fire is gone");
		Assert.True(low.transform.childCount > 0, "then the lower board burns");
	}

	[Fact]
	public void L11_SniperFiresMissilesThatFlyExplodeAndGo()
	{
		OpenLevel(null, 1, 1, 2);
		Running();
		// The demon is placed where a blast can reach it; the test checks that its velocity is
		// non-zero at the end.
		Play.Do("move Demon 7 -3");
		GameObject demon = GameObject.Find("Demon");
		GameObject sniper = GameObject.Find("Sniper");
		// This is the sniper's rest position, which must be restored exactly by the time the first
		// missile explodes.
		Vector3 sniperStart = new Vector3(2, -4, 0);
		List<GameObject> missiles = new List<GameObject>(), earlier = new List<GameObject>();
		// Children that exist before the loop are excluded, so only missiles fired during the 8 s
		// are counted.
		foreach (Transform child in sniper.transform) earlier.Add(child.gameObject);
		List<float> launched = new List<float>();
		float smallest = 1, recoiled = 0, explodedAt = 0, goneAt = 0;
		Vector3 spawn = Vector3.zero, boom = Vector3.zero;
		for (int frame = 0; frame < 8 * 60; frame++)
		{
			Engine.Step();
			foreach (Transform child in sniper.transform)
			{
				if (!earlier.Contains(child.gameObject) && !missiles.Contains(child.gameObject))
				{
					missiles.Add(child.gameObject);
					launched.Add(Time.time);
				}
			}
			if (missiles.Count == 0) continue;
			GameObject first = missiles[0];
			// Once the first missile reads as null, the time of its removal is kept and the frame
			// is skipped.
			if (first == null)
			{
				if (goneAt == 0) goneAt = Time.time;
				continue;
			}
			// Vector3.zero doubles as the "not yet taken" marker, so the spawn point is taken on
			// the first frame the missile is seen.
			if (spawn == Vector3.zero) spawn = first.transform.position;
			smallest = Mathf.Min(smallest, first.transform.localScale.x);
			// The recoil is measured as the sniper's greatest rise above its start while it shows
			// its second animation texture.
			if (TextureOf(sniper) == "animation_sniper_2") recoiled = Mathf.Max(recoiled, sniper.transform.position.y - sniperStart.y);
			// The explosion is detected by the missile's first child becoming active. At that
			// frame the missile's renderer must be off and its scale back to 1.
			if (explodedAt == 0 && first.transform.GetChild(0).gameObject.active)
			{
				explodedAt = Time.time;
				boom = first.transform.position;
				Assert.False(first.renderer.enabled);
				Assert.Equal(1f, first.transform.localScale.x, 3);
				// Its recoil is over: back in place with its first texture.
				Assert.Equal("animation_sniper_1", TextureOf(sniper));
				Assert.Equal(sniperStart, sniper.transform.position);
			}
		}
		Assert.True(smallest < 0.2f, "the missile grows from small");
		Assert.True(recoiled > 0, "the sniper recoils");
		Assert.True(explodedAt > 0 && (boom - spawn).magnitude > 1, "flies, then explodes");
		Assert.True(demon.rigidbody.velocity.magnitude > 0, "the blast pushes the demon");
		Assert.True(goneAt > explodedAt, "the missile goes away");
		Assert.True(launched.Count >= 3, "missiles: " + launched.Count);
		// xUnit rounds both values to one decimal. At 1/60 s per frame, gaps of about 2.267 to
		// 2.333 s round to 2.3 and pass.
		Assert.Equal(2.3f, launched[1] - launched[0], 1);
		Assert.Equal(2.3f, launched[2] - launched[1], 1);
	}

	[Fact]
	public void L12_PlatformMovesAndTurnsAtItsEnds()
	{
		OpenLevel(null, 1, 1, 2);
		Running();
		Transform platform = GameObject.Find("Platform").transform;
		float min = float.MaxValue, max = float.MinValue, last = platform.position.x;
		int turns = 0, lastSign = 0;
		for (int frame = 0; frame < 6 * 60; frame++)
		{
			Engine.Step();
			float dx = platform.position.x - last;
			last = platform.position.x;
			// Every frame the platform moves 0.05 in one direction or the other, which is 3 units
			// a second at 60 frames a second.
			Assert.Equal(0.05f, Math.Abs(dx), 3);
			// A change of sign between two frames counts as one turn.
			if (lastSign != 0 && Math.Sign(dx) != lastSign) turns++;
			lastSign = Math.Sign(dx);
			min = Math.Min(min, last);
			max = Math.Max(max, last);
		}
		// It turns where its box (2 wide) meets MaxTranslation at 5 and MinTranslation at -5 (0.5 wide).
		Assert.True(turns >= 2, "turns: " + turns);
		// 5 minus half its box (1) minus half the 0.5-wide bound (0.25) gives 3.75, and -3.75 on
		// the other side.
		Assert.Equal(3.75f, max, 1);
		Assert.Equal(-3.75f, min, 1);
	}

	[Fact]
	public void L13_AnimationsRun()
	{
		OpenLevel(null, 1, 1, 2);
		Running();
		GameObject angel = GameObject.Find("Angel"), demon = GameObject.Find("Demon"), fixedDemon = GameObject.Find("DemonFixed");
		GameObject electricity = GameObject.Find("ElectricityHider"), block = GameObject.Find("BlinkingBlock");
		GameObject hole = GameObject.Find("Hole"), teleporter = GameObject.Find("Teleporter"), cloud = GameObject.Find("Cloud");
		HashSet<string> seen = new HashSet<string>();
		float cloudY = cloud.transform.position.y, cloudMin = cloud.transform.position.x, cloudMax = cloudMin;
		float electricityX = electricity.transform.position.x;
		for (int frame = 0; frame < 8 * 60; frame++)
		{
			Engine.Step();
			// Each frame's texture names are collected in a set; after 8 s every listed animation
			// frame must have appeared at least once.
			foreach (GameObject go in new[] { angel, demon, fixedDemon, block, teleporter }) seen.Add(TextureOf(go));
			// A scale of -1 means the electricity texture is shown mirrored.
			seen.Add("scale " + electricity.renderer.material.mainTextureScale.x);
			// The offset from the start is rounded to 2 decimals so that a shake shows up as
			// exactly "shake 0.08".
			seen.Add("shake " + Math.Round(electricity.transform.position.x - electricityX, 2));
			foreach (GameObject go in new[] { hole, teleporter })
			{
				// For the hole and the teleporter, the collider must be enabled on exactly the
				// frames on which the object is drawn.
				Assert.Equal(go.renderer.enabled, go.GetComponent<BoxCollider>().enabled);
				seen.Add(go.name + " " + go.renderer.enabled);
			}
			cloudMin = Math.Min(cloudMin, cloud.transform.position.x);
			cloudMax = Math.Max(cloudMax, cloud.transform.position.x);
			// The cloud drifts only sideways: its height must never change, while its x range must
			// reach 0.99.
			Assert.Equal(cloudY, cloud.transform.position.y);
		}
		foreach (string s in new[] { "angel_square_animation_1", "angel_square_animation_10", "demon_square_animation_1",
			"demon_square_animation_10", "demon_fixed_animation_1", "demon_fixed_animation_10", "block_on", "block_off",
			"teleporter_1", "teleporter_2", "teleporter_3", "scale 1", "scale -1", "shake 0", "shake 0.08",
			"Hole True", "Hole False", "Teleporter True", "Teleporter False" })
			Assert.True(seen.Contains(s), s);
		Assert.True(angel.GetComponent<AnimateAngelScript>().angelWings.renderer.enabled);
		Assert.True(demon.GetComponent<AnimateDemonScript>().demonWings.renderer.enabled);
		Assert.True(cloudMax - cloudMin >= 0.99f, "the cloud drifts");
	}

	[Fact]
	public void L14_CameraAndLayoutByScreenSize()
	{
		// size, camera size, background height, help position
		foreach (object[] c in new[] {
			new object[] { "1024x768", 10f, 0f, new Vector3(-7, 8.2f, 1) },
			new object[] { "960x640", 9.5f, 0.65f, new Vector3(-8, 8, 1) },
			new object[] { "1280x720", 8.8f, 1.24f, new Vector3(-8, 8, 1) } })
		{
			// Each case restarts the player with a screen size. The camera size, background height
			// and help position are compared exactly.
			OpenLevel(null, 1, 1, 2, "--size", (string)c[0]);
			Running();
			Camera camera = Camera.main;
			Assert.Equal((float)c[1], camera.orthographicSize);
			Assert.Equal((float)c[2], GameObject.Find("Background").transform.position.y);
			Assert.Equal((Vector3)c[3], GameObject.Find("Help").transform.position);
			Transform follow = GameObject.Find("FirstHellBackground").transform;
			// 40 * 1.05 = 42 wide; the background's height must follow the camera's.
			Assert.Equal(40 * 1.05f, follow.localScale.x, 3);
			Assert.Equal(camera.transform.position.y, follow.position.y);
		}
		// The camera follows the first target, then the target the angel goes into; that background its height.
		Transform cam = Camera.main.transform;
		// After the loop, the last case (1280x720) is the running game.
		Assert.Equal(new Vector2(0, 2), new Vector2(cam.position.x, cam.position.y));
		Play.Do("move Angel -12 -8", "wait 3");
		Assert.Equal(-12f, cam.position.x, 1);
		Assert.Equal(-8f, cam.position.y, 1);
		Assert.Equal(cam.position.y, GameObject.Find("FirstHellBackground").transform.position.y);
	}

	[Fact]
	public void L15_CharactersWearTheirOutfits()
	{
		// What the shop keeps once an angel head and body and a demon head are equipped.
		string prefs = Play.Start();
		PlayerPrefs.SetString("PREF_ITEM_ANGEL_HEAD", "Items/img_monocle_head_circle");
		PlayerPrefs.SetString("PREF_ITEM_ANGEL_BODY", "Items/img_monocle_body_circle");
		PlayerPrefs.SetString("PREF_ITEM_DEMON_HEAD", "Items/img_worker_head_circle");
		OpenLevel(prefs, 1, 1, 2);
		Running();
		GameObject angel = GameObject.Find("Angel");
		CharacterItemScript angelItems = angel.GetComponent<CharacterItemScript>();
		CharacterItemScript demonItems = GameObject.Find("Demon").GetComponent<CharacterItemScript>();
		// Although circle items were stored, the level shows their square versions until the angel
		// is tapped.
		Assert.Equal("img_monocle_head_square", TextureOf(angelItems.mCharacterHeadItem.gameObject));
		Assert.Equal("img_monocle_body_square", TextureOf(angelItems.mCharacterBodyItem.gameObject));
		Assert.Equal("img_worker_head_square", TextureOf(demonItems.mCharacterHeadItem.gameObject));
		Play.Tap(angel);
		Assert.Equal("img_monocle_head_circle", TextureOf(angelItems.mCharacterHeadItem.gameObject));
		Assert.Equal("img_monocle_body_circle", TextureOf(angelItems.mCharacterBodyItem.gameObject));
	}

	[Fact]
	public void L16_HelpTakesTheLanguageTexture()
	{
		CultureInfo ui = CultureInfo.CurrentUICulture;
		try
		{
			// The stub ZaltevikWrapper reports the three-letter language, "fra" here, so the help
			// texture is help_fra; with en-US the texture is plain help.
			CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
			OpenLevel(null, 1, 1, 2);
			Assert.Equal("help_fra", TextureOf(GameObject.Find("Help")));
			CultureInfo.CurrentUICulture = new CultureInfo("en-US");
			OpenLevel(null, 1, 1, 2);
			Assert.Equal("help", TextureOf(GameObject.Find("Help")));
		}
		finally
		{
			// The caller's culture is restored even when an assertion fails, so later tests start
			// in the same language.
			CultureInfo.CurrentUICulture = ui;
		}
	}
}

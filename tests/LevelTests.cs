/*
 * Drives whole levels through the Play harness and checks what the game manager, saved
 * PlayerPrefs, the wrapper's analytics call log and the drawn GUI records show after each step.
 * Each test opens a level with OpenLevel and a prefs string built by Prefs, then calls Running
 * before any gameplay input, because taps and direct win or loss calls made before that are
 * ignored. Play.Do takes scripted commands that move objects, advance time, send keys or send the
 * app to background. Calls counts matching wrapper calls since the last OpenLevel, so its counts
 * add up across replays within one test. Win is the shared helper that plays a win through to the
 * popup.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>A level's own jobs (L1–L8) and the rules of winning, losing, stars and progress.</summary>
public class LevelTests
{
	/// <summary>Throws both demons out and waits for the congratulation popup to be in (stars saved).</summary>
	static void Win()
	{
		// Each move drops a demon to y -14, which the L3 test shows counts as a throw. The 4 s
		// wait covers the gap L3 measures: the popup is still absent at 1.9 s and drawn by 4 s.
		Play.Do("move Demon 0 -14", "move DemonFixed 2 -14", "wait 4");
	}

	[Fact]
	public void L1_LevelStartLoadsTheLevelOncePansInAndRuns()
	{
		// MAX_WORLD 4 and WORLD5MAX_LEVEL 1 make world 5, level 2 reachable. The checks below need
		// the level prefab instanced exactly once, world 5's own ambiance_loop_2 instead of the
		// plain loop, and a single start event that carries the device UDID.
		OpenLevel(Prefs("MAX_WORLD", 4, "WORLD5MAX_LEVEL", 1), 5, 2);
		Assert.Equal(ZaltevikGameManager.GAME_MODE.INIT, ZaltevikGameManager.gameMode);
		Assert.Single(Array.FindAll(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)), o => o.name == "World5Level2(Clone)"));
		Assert.NotNull(Play.Drawn("WORLD 5 - LEVEL 2"));
		Assert.True(Loop("ambiance_loop_2").isPlaying);
		Assert.Null(Loop("ambiance_loop"));
		Assert.Equal(1, Calls("trackEvent HeavenHell L" + zaltevik.ZaltevikWrapper.getInstance().getDeviceUDID() + "Start L2StartW5 0"));
		// The camera first swings below y -5 while the mode is still INIT. Only after Running does
		// it settle on CameraTarget, matched to 2 decimal places.
		Assert.True(Until(() => Camera.main.transform.position.y < -5, 2), "the camera pans down first");
		Assert.Equal(ZaltevikGameManager.GAME_MODE.INIT, ZaltevikGameManager.gameMode);
		Running();
		Vector3 target = GameObject.Find("CameraTarget").transform.position;
		Assert.Equal(target.x, Camera.main.transform.position.x, 2);
		Assert.Equal(target.y, Camera.main.transform.position.y, 2);
	}

	[Fact]
	public void L2_TappingACharacterWhileRunningChangesItsForm()
	{
		// The saved body item is the circle form, yet once running it shows the square one: the
		// item texture follows the character's current form, not the stored name.
		OpenLevel(Prefs("PREF_ITEM_ANGEL_BODY", "Items/img_monocle_body_circle"), 1, 1);
		GameObject angel = GameObject.Find("Angel");
		// A tap before Running must leave the character a box.
		Play.Tap(angel);
		Assert.True(angel.GetComponent<ChangingForm>().isBox, "nothing before the level runs");
		Running();
		Assert.Equal("img_monocle_body_square", angel.GetComponent<CharacterItemScript>().mCharacterBodyItem.renderer.material.mainTexture.name);
		// Each tap flips the form and swaps which collider is a trigger. Circle makes the sphere
		// solid and the box a trigger; square does the reverse, and the body item follows.
		Play.Tap(angel);
		Assert.Equal("angel_circle", TextureOf(GameObject.Find("Angel")));
		Assert.False(angel.GetComponent<SphereCollider>().isTrigger);
		Assert.True(angel.GetComponent<BoxCollider>().isTrigger);
		Assert.Equal("img_monocle_body_circle", angel.GetComponent<CharacterItemScript>().mCharacterBodyItem.renderer.material.mainTexture.name);
		Play.Tap(angel);
		Assert.Equal("angel_square", TextureOf(GameObject.Find("Angel")));
		Assert.True(angel.GetComponent<SphereCollider>().isTrigger);
		Assert.False(angel.GetComponent<BoxCollider>().isTrigger);
		Assert.Equal("img_monocle_body_square", angel.GetComponent<CharacterItemScript>().mCharacterBodyItem.renderer.material.mainTexture.name);
	}

	[Fact]
	public void L3_ThrowingEveryDemonWinsSavesAndFliesTheAngelsOff()
	{
		// Every level of world 1 has its 3 stars already: winning one finishes the world.
		System.Collections.Generic.List<object> entries = new System.Collections.Generic.List<object> { "GAME_NB_STAR", 60, "WORLD1_NB_STAR", 60 };
		// Adds a 3-star key for each of the NB_LEVEL_PER_WORLD levels. The level already holds 3
		// stars and this win takes none, so no star total changes, yet the win still finishes the
		// world.
		for (int l = 1; l <= ZaltevikGameManager.NB_LEVEL_PER_WORLD; l++) entries.AddRange(new object[] { "WORLD1LEVEL" + l + "_NB_STAR", 3 });
		OpenLevel(Prefs(entries.ToArray()), 1, 1);
		Running();
		// Throwing one demon of the two bumps the throw counter to 1 but keeps the game RUNNING.
		// The second throw makes it 2 and wins.
		Play.Do("move DemonFixed 2 -14");
		Assert.Equal("demon_square_injured", TextureOf(GameObject.Find("DemonFixed")));
		Assert.Equal(1, PlayerPrefs.GetInt("ACHI_THROW_DEMON0"));
		Assert.Equal(ZaltevikGameManager.GAME_MODE.RUNNING, ZaltevikGameManager.gameMode);
		Assert.True(Until(() => TextureOf(GameObject.Find("Angel")).Contains("laugh"), 0.5f), "the angel laughs");
		Play.Do("move Demon 0 -14");
		Assert.Equal("demon_square_injured", TextureOf(GameObject.Find("Demon")));
		Assert.Equal(2, PlayerPrefs.GetInt("ACHI_THROW_DEMON0"));
		Assert.Equal(ZaltevikGameManager.GAME_STATE.WON, ZaltevikGameManager.gameState);
		Assert.Equal(1, PlayerPrefs.GetInt("ACHI_FINISH_WORLD1_DONE"));
		Assert.Equal(1, Calls("trackEvent HeavenHell AEnd 0101AEnd 0"));
		Assert.Equal(1, PlayerPrefs.GetInt("ACHI_SAVE_ANGEL0"));
		// The angel's height is taken just after the win, so the fly-off can be measured.
		float y = GameObject.Find("Angel").transform.position.y;
		Play.Do("wait 1.9");
		Assert.Null(Play.Drawn("img_sprite_congratulation"));
		Assert.True(GameObject.Find("Angel").transform.position.y > y + 1, "the angel flies off");
		// At 1.9 s the congratulation popup is not yet drawn; by 4.0 s in all it is. The level-end
		// event and the max level, world and unlock values are then found saved.
		Play.Do("wait 2.1");
		Assert.NotNull(Play.Drawn("img_sprite_congratulation"));
		Assert.Equal(1, Calls("trackEvent HeavenHell LEndWin L1EndWinW1 0"));
		Assert.Equal(1, PlayerPrefs.GetInt("WORLD1MAX_LEVEL"));
		Assert.Equal(1, PlayerPrefs.GetInt("MAX_WORLD"));
		Assert.Equal(90, PlayerPrefs.GetInt("NB_STAR_TO_UNLOCK"));
	}

	[Fact]
	public void L4_TheAngelLostElectrifiedOrBurntLoses()
	{
		OpenLevel(null, 1, 1);
		Running();
		// A drop to y -14 loses at once for the angel, where for a demon it counts as a throw. The
		// mission-failed popup needs about 3.5 s to appear.
		Play.Do("move Angel 0 -14");
		Assert.Equal(ZaltevikGameManager.GAME_STATE.LOST, ZaltevikGameManager.gameState);
		Assert.Equal("angel_square_injured", TextureOf(GameObject.Find("Angel")));
		Play.Do("wait 3.5");
		Assert.NotNull(Play.Drawn("img_sprite_mission_failed"));
		Assert.Equal(1, Calls("trackEvent HeavenHell LEndLose L1EndLoseW1 0"));

		// Replay restarts the same level with the state back to NONE, while the Calls counts keep
		// growing across replays.
		Play.Tap("btn_popup_replay");
		Running();
		Assert.Equal(ZaltevikGameManager.GAME_STATE.NONE, ZaltevikGameManager.gameState);
		// At (8, 2) the angel is electrified within 5 s. The background flash shows at once and
		// the gray texture after 1 s.
		Play.Do("move Angel 8 2");
		Assert.True(Until(() => ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.LOST, 5), "electrified");
		Assert.Equal(1, PlayerPrefs.GetInt("ACHI_ELECTRIFY_ANGEL0"));
		Assert.True(GameObject.Find("BackgroundElectrified").renderer.enabled);
		Play.Do("wait 1");
		Assert.Equal("ElectrifiededGrayAngel", TextureOf(GameObject.Find("Angel")));

		Play.Do("wait 2.5");
		Play.Tap("btn_popup_replay");
		Running();
		// At (-7, -2.6) the angel burns within 1 s. After 3.5 s its z must be exactly 3 higher, so
		// the fly-off runs once even though the loss lingers.
		Play.Do("move Angel -7 -2.6");
		Assert.True(Until(() => ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.LOST, 1), "burnt");
		float z = GameObject.Find("Angel").transform.position.z;
		Play.Do("wait 0.3");
		Assert.StartsWith("angel_square_in_fire", TextureOf(GameObject.Find("Angel")));
		Play.Do("wait 3.5");
		Assert.Equal(z + 3, GameObject.Find("Angel").transform.position.z);	// one flight, not two
		Assert.NotNull(Play.Drawn("img_sprite_mission_failed"));
		// Three losses in this test (the drop, the shock and the fire) each send their own
		// LEndLose event.
		Assert.Equal(3, Calls("trackEvent HeavenHell LEndLose L1EndLoseW1 0"));
	}

	[Fact]
	public void L5_TheStarIsTakenOnceAndShownInThePopup()
	{
		OpenLevel(null, 1, 1);
		Running();
		// The angel crosses the star's spot (-12, 2) three times and passes once nearby.
		// NB_STAR_TAKEN must stay 1, and the star object must be gone after the first pass.
		Play.Do("move Angel -12 2", "move Angel -12 1.8", "move Angel -8 2", "move Angel -12 2");
		Assert.Equal(1, ZaltevikGameManager.NB_STAR_TAKEN);
		Assert.Null(GameObject.Find("Star"));
		Assert.NotNull(GameObject.Find("Audio: star_1_sound_normal"));
		Assert.Equal(1, PlayerPrefs.GetInt("ACHI_OBTAIN_DIAMOND0"));
		Play.Do("wait 0.7");
		// After 0.7 s the HUD shows one lit star followed by two disabled ones, in that order.
		Assert.Equal(new[] { "img_level_star", "img_level_star_disabled", "img_level_star_disabled" },
			GUI.records.FindAll(r => r.name.StartsWith("img_level_star")).ConvertAll(r => r.name).ToArray());
		Win();
		Play.Do("wait 1.5");
		// The popup draws three stars again, with the lit one first.
		GUIRecord[] popupStars = GUI.records.FindAll(r => r.name.StartsWith("img_level_star")).ToArray();
		Assert.Equal(3, popupStars.Length);
		Assert.Equal("img_level_star", popupStars[0].name);
		Assert.Equal("img_level_star_disabled", popupStars[1].name);
		Assert.Equal(1, Calls("trackEvent HeavenHell L1Star L1StarW1 0"));
	}

	[Fact]
	public void L6_PopupNextReplayHomeAndShares()
	{
		// WORLD1MAX_LEVEL 2 opens level 3; winning it then leads to level 4 through Next.
		OpenLevel(Prefs("WORLD1MAX_LEVEL", 2), 1, 3);
		Running();
		Win();
		Play.Tap("btn_social_facebook");
		Play.Tap("btn_social_twitter");
		Play.Tap("btn_heyzap");
		// Each share button passes a message that names the world and level. A loss uses a
		// different opening, checked further down.
		string won = "Yes! I've won at World 1 Level 3";
		Assert.Contains(zaltevik.ZaltevikWrapper.calls, c => c.StartsWith("shareOnFacebook") && c.Contains(won));
		Assert.Contains(zaltevik.ZaltevikWrapper.calls, c => c.StartsWith("shareOnTwitter") && c.Contains(won));
		Assert.Contains(zaltevik.ZaltevikWrapper.calls, c => c.StartsWith("startHeyzapButton") && c.Contains(won));
		Assert.Equal("showBanner", zaltevik.ZaltevikWrapper.calls.FindLast(c => c.EndsWith("Banner")));
		// Next must destroy the level 3 instance and load level 4's, leaving exactly one level
		// prefab in the scene.
		Play.Tap("btn_popup_next");
		Play.Do("wait 0.5");
		// Level 4 of world 1 is one that hides the banner on narrow screens.
		Assert.Equal("hideBanner", zaltevik.ZaltevikWrapper.calls.FindLast(c => c.EndsWith("Banner")));
		Assert.Equal(4, ZaltevikGameManager.CURRENT_LEVEL);
		Assert.NotNull(Play.Drawn("WORLD 1 LEVEL 4"));
		Assert.Single(Array.FindAll(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)), o => o.name == "World1Level4(Clone)"));
		Assert.Empty(Array.FindAll(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)), o => o.name == "World1Level3(Clone)"));

		Running();
		Play.Do("move Angel 0 -14", "wait 3.5");
		Play.Tap("btn_social_facebook");
		Assert.Contains(zaltevik.ZaltevikWrapper.calls, c => c.StartsWith("shareOnFacebook") && c.Contains("Damn! I've lost at World 1 Level 4"));
		Play.Tap("btn_popup_replay");
		// Replay from the popup sends its own LEndReplay event, carrying the level and world.
		Assert.Equal(1, Calls("trackEvent HeavenHell LEndReplay L4EndReplayW1 0"));
		Running();
		Assert.Equal(4, ZaltevikGameManager.CURRENT_LEVEL);
		Assert.Equal(ZaltevikGameManager.GAME_STATE.NONE, ZaltevikGameManager.gameState);
		Play.Do("move Angel 0 -14", "wait 3.5");
		// Home leads to the current world's level screen, not to the center screen.
		Play.Tap("btn_popup_home");
		Play.Do("wait 2");
		Assert.NotNull(Play.Drawn("btn_level_1"));
		Assert.NotNull(Play.Drawn("WORLD 1"));
	}

	[Fact]
	public void L6_PopupShopOpensTheMenuOnTheShop()
	{
		OpenLevel(null, 1, 1);
		Running();
		Play.Do("move Angel 0 -14", "wait 3.5");
		// The shop button in the loss popup opens the menu straight on the shop screen.
		Play.Tap("btn_shop");
		Play.Do("wait 2");
		Assert.NotNull(Play.Drawn("background_boutique"));
	}

	[Fact]
	public void L7_PausePanelAndItsButtons()
	{
		OpenLevel(null, 1, 1);
		Running();
		// The banner exists once a popup has asked for it.
		Play.Do("move Angel 0 -14", "wait 3.5");
		Play.Tap("btn_popup_replay");
		Running();
		int shown = Calls("showBanner");
		// Pausing hides the pause button, stops time and asks for the banner one more time.
		Play.Tap("btn_popup_pause");
		foreach (string name in new[] { "resume", "replay", "skip_level", "main_menu", "btn_sound", "btn_melody" })
			Assert.True(Play.Drawn(name) != null, name);
		Assert.Null(Play.Drawn("btn_popup_pause"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(shown + 1, Calls("showBanner"));
		// Escape while paused asks for the exit popup, and the game stays paused.
		Play.Do("key Escape");
		Assert.Equal(1, Calls("launchExitPopUp"));
		Assert.True(ZaltevikPauseManager.isPaused);
		// The pause panel's sound and music buttons save their state the same way the menu's do.
		Play.Tap("btn_sound");
		Play.Tap("btn_melody");
		Assert.NotNull(Play.Drawn("btn_muet"));
		Assert.NotNull(Play.Drawn("btn_melody_off"));
		Assert.Equal(0, PlayerPrefs.GetInt("GAME_SOUND_ENABLED", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("GAME_MUSIC_ENABLED", 1));
		// Replay from the panel unpauses and restores time. Its LEndReplay is the second one,
		// after the popup replay above.
		Play.Tap("replay");
		Assert.False(ZaltevikPauseManager.isPaused);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(2, Calls("trackEvent HeavenHell LEndReplay L1EndReplayW1 0"));
		Running();
		Play.Tap("btn_popup_pause");
		Play.Tap("main_menu");
		Play.Do("wait 2");
		Assert.NotNull(Play.Drawn("btn_level_1"));
	}

	[Fact]
	public void L8_TheTeleporterMovesACharacterOnlyWhenShown()
	{
		OpenLevel(null, 1, 1);
		Running();
		GameObject teleporter = GameObject.Find("Teleporter");
		// The teleporter blinks: it shows within 4 s, then hides again within 5 s.
		Assert.True(Until(() => teleporter.renderer.enabled, 4), "shown");
		Transform demon = GameObject.Find("Demon").transform;
		// Dropped on the teleporter, the demon shrinks below its 1.5 scale by 0.1 s. By 0.6 s it
		// stands at the exit at full scale.
		Play.Do("move Demon -12 -4", "wait 0.1");
		Assert.True(demon.localScale.x < 1.5f, "shrinks");
		Play.Do("wait 0.5");
		Vector3 exit = GameObject.Find("TeleporterExit").transform.position;
		Assert.Equal(exit.x, demon.position.x);
		Assert.Equal(exit.y, demon.position.y);
		Assert.Equal(1.5f, demon.localScale.x);
		Assert.Equal(1, PlayerPrefs.GetInt("ACHI_USE_TELEPORTER0"));

		Assert.True(Until(() => !teleporter.renderer.enabled, 5), "hidden");
		// While the teleporter is hidden, the same spot does nothing: the angel stays at x -12 and
		// the achievement stays at 1.
		Play.Do("move Angel -12 -4", "wait 0.5");
		Assert.Equal(-12f, GameObject.Find("Angel").transform.position.x);
		Assert.Equal(1.5f, GameObject.Find("Angel").transform.localScale.x);
		Assert.Equal(1, PlayerPrefs.GetInt("ACHI_USE_TELEPORTER0"));
	}

	[Fact]
	public void OnlyTheFirstWinOrLossWhileRunningCounts()
	{
		OpenLevel(null, 1, 1);
		// Before Running, both calls must be ignored and the state must stay NONE.
		ZaltevikGameManager.instance.finishGameAndWin();
		ZaltevikGameManager.instance.finishGameAndLose();
		Assert.Equal(ZaltevikGameManager.GAME_STATE.NONE, ZaltevikGameManager.gameState);
		Running();
		Play.Do("move Angel 0 -14");
		Assert.Equal(ZaltevikGameManager.GAME_STATE.LOST, ZaltevikGameManager.gameState);
		// After a loss, neither a direct win call nor throwing both demons changes LOST, and only
		// the failure popup follows.
		ZaltevikGameManager.instance.finishGameAndWin();
		Play.Do("move Demon 0 -14", "move DemonFixed 2 -14");
		Assert.Equal(ZaltevikGameManager.GAME_STATE.LOST, ZaltevikGameManager.gameState);
		Play.Do("wait 3.5");
		Assert.NotNull(Play.Drawn("img_sprite_mission_failed"));
		Assert.Null(Play.Drawn("img_sprite_congratulation"));

		Play.Tap("btn_popup_replay");
		Running();
		Win();
		// After a win, neither a direct loss call nor an electrifying move changes WON. The single
		// LEndLose comes from the first round.
		ZaltevikGameManager.instance.finishGameAndLose();
		Play.Do("move Angel 8 2", "wait 1");
		Assert.Equal(ZaltevikGameManager.GAME_STATE.WON, ZaltevikGameManager.gameState);
		Assert.Equal(1, Calls("trackEvent HeavenHell LEndLose L1EndLoseW1 0"));
		Assert.Equal(1, Calls("trackEvent HeavenHell LEndWin L1EndWinW1 0"));
	}

	[Fact]
	public void StarsAreSavedOnlyWhenHigherAndTotalsFollowByTheDifference()
	{
		// A level's stars are compared with its saved count, and only the difference is added to
		// the world and game totals: 10+1=11 and 20+1=21.
		OpenLevel(Prefs("WORLD1_NB_STAR", 10, "GAME_NB_STAR", 20), 1, 1);
		Running();
		Play.Do("move Angel -12 2");
		Win();
		Assert.Equal(1, PlayerPrefs.GetInt("WORLD1LEVEL1_NB_STAR"));
		Assert.Equal(11, PlayerPrefs.GetInt("WORLD1_NB_STAR"));
		Assert.Equal(21, PlayerPrefs.GetInt("GAME_NB_STAR"));
		// The replay takes no star, so it scores at most the saved 1 and nothing changes.
		Play.Tap("btn_popup_replay");
		Running();
		Win();
		Assert.Equal(1, PlayerPrefs.GetInt("WORLD1LEVEL1_NB_STAR"));
		Assert.Equal(11, PlayerPrefs.GetInt("WORLD1_NB_STAR"));
		Assert.Equal(21, PlayerPrefs.GetInt("GAME_NB_STAR"));
		// Raising level 1 from 1 to 3 stars adds 2 to each total: 11 becomes 13 and 21 becomes 23.
		ZaltevikAccountDataManager.instance.updateNbStarForLevel(1, 1, 3);
		Assert.Equal(3, PlayerPrefs.GetInt("WORLD1LEVEL1_NB_STAR"));
		Assert.Equal(13, PlayerPrefs.GetInt("WORLD1_NB_STAR"));
		Assert.Equal(23, PlayerPrefs.GetInt("GAME_NB_STAR"));
	}

	[Fact]
	public void MaxLevelAndMaxWorldAtLevel20AndByStarTotals()
	{
		// Level 20 is the last of the world. Winning it gives WON_WORLD, and Next goes to the
		// world screen, where world 2 is now open.
		OpenLevel(Prefs("WORLD1MAX_LEVEL", 19, "WORLD2MAX_LEVEL", 5), 1, 20);
		Running();
		Win();
		Assert.Equal(20, PlayerPrefs.GetInt("WORLD1MAX_LEVEL"));
		Assert.Equal(1, PlayerPrefs.GetInt("MAX_WORLD"));
		Assert.Equal(ZaltevikGameManager.GAME_STATE.WON_WORLD, ZaltevikGameManager.gameState);
		Play.Tap("btn_popup_next");
		Play.Do("wait 2");
		Assert.NotNull(Play.Drawn("world2"));
		Assert.Null(Play.Drawn("world2_locked"));

		// 89 game stars plus the one taken make 90, which raises MAX_WORLD to 2 and sets
		// NB_STAR_TO_UNLOCK to 135. WORLD2MAX_LEVEL stays 5, since winning level 1 does not lower
		// it.
		PlayerPrefs.SetInt("GAME_NB_STAR", 89);
		Play.Tap("world2");
		Play.Do("wait 2");
		Play.Tap("btn_level_1");
		Running();
		Play.Do("move Angel -12 2");
		Win();
		Assert.Equal(5, PlayerPrefs.GetInt("WORLD2MAX_LEVEL"));
		Assert.Equal(90, PlayerPrefs.GetInt("GAME_NB_STAR"));
		Assert.Equal(2, PlayerPrefs.GetInt("MAX_WORLD"));
		Assert.Equal(135, PlayerPrefs.GetInt("NB_STAR_TO_UNLOCK"));
	}

	[Fact]
	public void TheWinPopupTakesNoTapWhileItSlidesIn()
	{
		OpenLevel(Prefs("MAX_WORLD", 4, "WORLD5MAX_LEVEL", 19), 5, 20);
		Running();
		// 2.8 s after the throws the popup is still sliding in, so this Next tap must do nothing.
		Play.Do("move Demon 0 -14", "move DemonFixed 2 -14", "wait 2.8");
		Play.Tap("btn_popup_next");
		Assert.Equal(20, ZaltevikGameManager.CURRENT_LEVEL);
		Assert.Equal(19, PlayerPrefs.GetInt("WORLD5MAX_LEVEL"));
		// Within the next second the popup settles and the max level is saved, so the following
		// Next counts. From the last level of world 5 it goes to the world screen.
		Play.Do("wait 1");
		Assert.Equal(20, PlayerPrefs.GetInt("WORLD5MAX_LEVEL"));
		Play.Tap("btn_popup_next");
		Play.Do("wait 2");
		Assert.Equal(20, ZaltevikGameManager.CURRENT_LEVEL);
		Assert.NotNull(Play.Drawn("world1"));
	}

	[Fact]
	public void ASkipSavesZeroStarsAndMovesOn()
	{
		// WORLD1MAX_LEVEL 4 opens level 5. Skipping it saves 0 stars and keeps the world total at
		// 7, raises the max level to 5, and loads level 6 unpaused.
		OpenLevel(Prefs("WORLD1MAX_LEVEL", 4, "WORLD1_NB_STAR", 7), 1, 5);
		Running();
		Play.Tap("btn_popup_pause");
		Play.Tap("skip_level");
		Assert.Equal(1, Calls("trackEvent HeavenHell LEndSkip L5EndSkipW1 0"));
		Assert.Equal(0, PlayerPrefs.GetInt("WORLD1LEVEL5_NB_STAR", 0));
		Assert.Equal(7, PlayerPrefs.GetInt("WORLD1_NB_STAR"));
		Assert.Equal(5, PlayerPrefs.GetInt("WORLD1MAX_LEVEL"));
		Assert.Equal(6, ZaltevikGameManager.CURRENT_LEVEL);
		Assert.False(ZaltevikPauseManager.isPaused);
		Assert.Equal(1f, Time.timeScale);
		Running();
		Assert.NotNull(Play.Drawn("WORLD 1 LEVEL 6"));
		Assert.Equal(1, Calls("trackEvent HeavenHell L" + zaltevik.ZaltevikWrapper.getInstance().getDeviceUDID() + "Start L6StartW1 0"));
	}

	[Fact]
	public void PauseStopsTimeAndASecondPressResumes()
	{
		OpenLevel(null, 1, 1);
		Running();
		// While paused, Time.time, the moving platform and the ambiance loop all freeze. Going to
		// the background and back keeps the pause.
		Play.Tap("btn_popup_pause");
		float time = Time.time;
		Vector3 platform = GameObject.Find("Platform").transform.position;
		Play.Do("wait 1");
		Assert.Equal(time, Time.time);
		Assert.Equal(platform, GameObject.Find("Platform").transform.position);
		Assert.False(Loop("ambiance_loop").isPlaying);
		Play.Do("background", "foreground");
		Assert.True(ZaltevikPauseManager.isPaused);
		Play.Tap("resume");
		Assert.False(ZaltevikPauseManager.isPaused);
		Assert.Null(Play.Drawn("resume"));
		Play.Do("wait 1");
		Assert.True(Time.time > time + 0.9f);
		Assert.NotEqual(platform, GameObject.Find("Platform").transform.position);
		Assert.True(Loop("ambiance_loop").isPlaying);
		// Sending the app to the background while running pauses it and shows the resume button.
		Play.Do("background");
		Assert.True(ZaltevikPauseManager.isPaused);
		Assert.NotNull(Play.Drawn("resume"));
	}

	[Fact]
	public void TheAllStarsEventIsSentOncePerWorld()
	{
		// 59 plus this level's star makes the world total 60, which sends WAllStar once, and a
		// replay sends no second one. Reopened with the same prefs and no star taken, the total
		// stays 59 and the count, restarted by OpenLevel, stays 0.
		string prefs = Prefs("WORLD1_NB_STAR", 59, "GAME_NB_STAR", 59);
		OpenLevel(prefs, 1, 1);
		Running();
		Play.Do("move Angel -12 2");
		Win();
		Assert.Equal(60, PlayerPrefs.GetInt("WORLD1_NB_STAR"));
		Assert.Equal(1, Calls("trackEvent HeavenHell WAllStar W1 0"));
		Play.Tap("btn_popup_replay");
		Running();
		Play.Do("move Angel -12 2");
		Win();
		Assert.Equal(1, Calls("trackEvent HeavenHell WAllStar W1 0"));

		OpenLevel(prefs, 1, 1);
		Running();
		Win();
		Assert.Equal(0, Calls("trackEvent HeavenHell WAllStar W1 0"));
	}
}

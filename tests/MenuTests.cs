/*
 * Starts the game at the menu through Play.Start, sometimes with saved prefs, and checks the drawn
 * GUI records, the current screen given by Current, PlayerPrefs and the wrapper's call log.
 * Screens slide in and out, so each tap is followed by a wait, mostly 2 s, before the next check.
 * Taps made while a screen moves, or while a popup or overlay is up, are shown to be ignored.
 * Play.Start returns a prefs string that a later Start can take, which is how the tests check what
 * survives a restart.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void M1_StartShowsTheCenterScreen()
	{
		// A start with default prefs brings in the center screen by 3 s. As a first launch it
		// sends eight DeviceInfo events and saves PREF_FIRST_TIME_LAUNCH.
		Play.Start();
		Play.Do("wait 3");
		foreach (string name in new[] { "img_heaven_title", "btn_play", "btn_account", "btn_achievements", "btn_shop", "btn_social_facebook", "btn_social_twitter", "btn_son", "btn_melody" })
			Assert.True(Play.Drawn(name) != null, name);
		Assert.Equal(1, PlayerPrefs.GetInt("PREF_FIRST_TIME_LAUNCH"));
		Assert.Equal(8, zaltevik.ZaltevikWrapper.calls.FindAll(c => c.StartsWith("trackEvent DeviceInfo")).Count);
	}

	[Fact]
	public void M2_NavigateSlidesScreensInAndBack()
	{
		Play.Start();
		Play.Do("wait 3");
		Play.Tap("btn_play");
		Play.Do("wait 0.3");
		// Half way: the world screen slides in from the right while the center screen leaves.
		GUIRecord sliding = Play.Drawn("btn_scroll_next");
		// 847 is the button's resting x on the world screen and 960 the screen width, so an x
		// between the two means mid-slide. 288 is btn_play's resting x.
		Assert.True(sliding.rect.x > 847 && sliding.rect.x < 847 + 960, "x=" + sliding.rect.x);
		Assert.True(Play.Drawn("btn_play").rect.x < 288);
		Play.Do("wait 2");
		Assert.Equal("MenuWorld", Current());
		Assert.Equal(847, Mathf.Round(Play.Drawn("btn_scroll_next").rect.x));
		Play.Tap("btn_back");
		Play.Do("wait 2");
		Assert.Equal("MenuGameCenter", Current());
		Play.Tap("btn_achievements");
		Play.Do("wait 2");
		Assert.Equal("MenuAchievements", Current());
		// On a screen other than the root, Escape goes back like the back button and never asks
		// for the exit popup.
		Play.Do("key Escape", "wait 2");
		Assert.Equal("MenuGameCenter", Current());
		Play.Tap("btn_shop");
		Play.Do("wait 2");
		Assert.Equal("MenuShop", Current());
		Play.Tap("btn_back");
		Play.Do("wait 2");
		Assert.Equal("MenuGameCenter", Current());
		Assert.NotNull(Play.Drawn("btn_play"));
		Assert.DoesNotContain("launchExitPopUp", zaltevik.ZaltevikWrapper.calls);
	}

	[Fact]
	public void M3_WorldScreenOpensWorldsUpToMaxWorld()
	{
		// MAX_WORLD 1 opens worlds 1 and 2, and a reward value of 1 keeps the thanks popup away.
		// The total reads 60 of 360, six worlds of 60 stars each.
		Play.Start(Prefs("PREF_THX_FOR_PLAYING_REWARD", 1, "MAX_WORLD", 1, "WORLD1_NB_STAR", 50, "WORLD2_NB_STAR", 10, "GAME_NB_STAR", 60));
		Play.Do("wait 3");
		Play.Tap("btn_play");
		Play.Do("wait 2");
		Assert.NotNull(Play.Drawn("world1"));
		Assert.NotNull(Play.Drawn("world2"));
		Assert.NotNull(Play.Drawn("world3_locked"));
		// The star counts shown for locked worlds rise by 45 each: 90 on the first page, then 135,
		// 180 and 225 on the last.
		Assert.NotNull(Play.Drawn("50/60"));
		Assert.NotNull(Play.Drawn("10/60"));
		Assert.NotNull(Play.Drawn("90"));
		Assert.NotNull(Play.Drawn("Total: 60/360"));
		Assert.Null(Play.Drawn("btn_scroll_previous"));
		Play.Tap("btn_scroll_next");
		Play.Tap("btn_scroll_next");
		Play.Tap("btn_scroll_next");
		Play.Do("wait 0.1");
		// Three worlds at a time, one more a press: the third shows worlds 4 to 6, and no next arrow.
		foreach (string name in new[] { "world4_locked", "world5_locked", "world6_locked", "135", "180", "225", "btn_scroll_previous" })
			Assert.True(Play.Drawn(name) != null, name);
		Assert.Null(Play.Drawn("btn_scroll_next"));
		Assert.Null(Play.Drawn("world2"));
		// Three presses back return to the first page, which has no previous arrow.
		Play.Tap("btn_scroll_previous");
		Play.Tap("btn_scroll_previous");
		Play.Tap("btn_scroll_previous");
		Play.Do("wait 0.1");
		Assert.Null(Play.Drawn("btn_scroll_previous"));
		// Tapping an open world sets CURRENT_WORLD and opens its level screen with that world's
		// star total.
		Play.Tap("world2");
		Play.Do("wait 2");
		Assert.Equal(2, ZaltevikGameManager.CURRENT_WORLD);
		Assert.Equal("MenuLevel", Current());
		Assert.NotNull(Play.Drawn("WORLD 2"));
		Assert.NotNull(Play.Drawn("10/60"));
	}

	[Fact]
	public void M4_LevelScreenOpensLevelsAndLoadsOne()
	{
		// WORLD1MAX_LEVEL 1 opens levels 1 and 2, so 18 of the 20 level buttons are drawn
		// disabled.
		Play.Start(Prefs("PREF_THX_FOR_PLAYING_REWARD", 1, "WORLD1MAX_LEVEL", 1, "WORLD1LEVEL1_NB_STAR", 2, "WORLD1_NB_STAR", 2, "GAME_NB_STAR", 2));
		Play.Do("wait 3");
		Play.Tap("btn_play");
		Play.Do("wait 2");
		Play.Tap("world1");
		Play.Do("wait 2");
		Assert.Equal(20, GUI.records.FindAll(r => r.name.StartsWith("btn_level_")).Count);
		Assert.Equal(18, GUI.records.FindAll(r => r.name == "btn_level_disabled").Count);
		Assert.NotNull(Play.Drawn("btn_level_1"));
		Assert.NotNull(Play.Drawn("btn_level_2"));
		// Level 1's two stars and level 2's none.
		Assert.Equal(2, GUI.records.FindAll(r => r.name == "img_level_star" && r.rect.y > 100).Count);
		// The two open levels show three stars each: level 1's 2 lit, plus 4 disabled across both.
		Assert.Equal(4, GUI.records.FindAll(r => r.name == "img_level_star_disabled").Count);
		Assert.NotNull(Play.Drawn("2/60"));
		// A disabled level leaves CURRENT_LEVEL at 0 and keeps the menu.
		Play.Tap("btn_level_disabled");
		Play.Do("wait 1");
		Assert.Equal(0, ZaltevikGameManager.CURRENT_LEVEL);
		Assert.Equal("MenuLevel", Current());
		// CURRENT_LEVEL is set on the tap itself. The loading sprite fades in before the level
		// appears, and the Menu object is then gone.
		Play.Tap("btn_level_2");
		Assert.Equal(2, ZaltevikGameManager.CURRENT_LEVEL);
		Play.Do("wait 0.3");
		Assert.True(Play.Drawn("sprite_loading").alpha > 0);
		Play.Do("wait 3");
		Assert.NotNull(Play.Drawn("WORLD 1 - LEVEL 2"));
		Assert.Null(GameObject.Find("Menu"));
	}

	[Fact]
	public void M5_SoundAndMusicButtonsInMenuAndPause()
	{
		Play.Start();
		Play.Do("wait 3");
		Assert.True(Loop("intro_loop").isPlaying);
		Assert.False(Loop("intro_loop").mute);
		// btn_son and btn_melody turn into btn_muet and btn_melody_off, save 0 and mute the intro
		// loop. btn_melody_off then brings the music back.
		Play.Tap("btn_son");
		Play.Tap("btn_melody");
		Assert.NotNull(Play.Drawn("btn_muet"));
		Assert.NotNull(Play.Drawn("btn_melody_off"));
		Assert.True(Loop("intro_loop").mute);
		Assert.Equal(0, PlayerPrefs.GetInt("GAME_SOUND_ENABLED", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("GAME_MUSIC_ENABLED", 1));
		Play.Tap("btn_melody_off");
		Assert.NotNull(Play.Drawn("btn_melody"));
		Assert.False(Loop("intro_loop").mute);

		Play.Tap("btn_play");
		Play.Do("wait 2");
		Play.Tap("world1");
		Play.Do("wait 2");
		Play.Tap("btn_level_1");
		Play.Do("wait 4");
		Assert.False(Loop("ambiance_loop").mute);
		Play.Tap("btn_popup_pause");
		// The pause panel's buttons show the state the menu left: sound off, music on.
		Assert.NotNull(Play.Drawn("btn_muet"));
		// In the panel, btn_melody turns music off and btn_muet turns sound on, the reverse of the
		// menu state. After resume the ambiance loop keeps playing, but muted.
		Play.Tap("btn_melody");
		Play.Tap("btn_muet");
		Assert.NotNull(Play.Drawn("btn_melody_off"));
		Assert.NotNull(Play.Drawn("btn_sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("GAME_SOUND_ENABLED"));
		Assert.Equal(0, PlayerPrefs.GetInt("GAME_MUSIC_ENABLED"));
		Play.Tap("resume");
		Assert.True(Loop("ambiance_loop").isPlaying);
		Assert.True(Loop("ambiance_loop").mute);
	}

	[Fact]
	public void M6_ThanksForPlayingGivesCoinsAndSlidesOut()
	{
		// With the reward not yet given and 5 stars saved, the popup slides down to y 160 and
		// gives 500 coins.
		Play.Start(Prefs("PREF_THX_FOR_PLAYING_REWARD", 0, "GAME_NB_STAR", 5));
		Play.Do("wait 0.05");
		// Sliding in from the top.
		Assert.True(Play.Drawn("img_thx_for_playing").rect.y < 0);
		Play.Do("wait 3");
		Assert.Equal(160, Mathf.Round(Play.Drawn("img_thx_for_playing").rect.y));
		Assert.Equal(500, CoinManager.getCoinCount());
		// The popup takes the touches: Play does nothing.
		Play.Tap("btn_play");
		Play.Do("wait 2");
		Assert.Equal("MenuGameCenter", Current());
		// Closing slides the popup up, and it is gone within 1.2 s. The shop and achievements
		// screens both show the 500 coins.
		Play.Tap("btn_close");
		Play.Do("wait 0.2");
		Assert.True(Play.Drawn("img_thx_for_playing").rect.y < 160);
		Play.Do("wait 1");
		Assert.Null(Play.Drawn("img_thx_for_playing"));
		Play.Tap("btn_shop");
		Play.Do("wait 2");
		Assert.NotNull(Play.Drawn("Total: 500"));
		Play.Do("key Escape", "wait 2");
		Play.Tap("btn_achievements");
		Play.Do("wait 2");
		Assert.NotNull(Play.Drawn("Total: 500"));
	}

	[Fact]
	public void M7_ResumeOverlayPausesSoundsUntilTapped()
	{
		Play.Start();
		// Going to the background and back puts an unnamed 960 by 640 fader at 0.75 alpha and a
		// resume button over the menu, stopping and muting the intro loop.
		Play.Do("wait 3", "background", "foreground", "wait 0.5");
		GUIRecord fader = GUI.records.Find(r => r.rect.width == 960 && r.rect.height == 640 && string.IsNullOrEmpty(r.name));
		Assert.Equal(0.75f, fader.alpha);
		Assert.NotNull(Play.Drawn("resume"));
		Assert.False(Loop("intro_loop").isPlaying);
		Assert.True(Loop("intro_loop").mute);
		// The menu takes no touch under it.
		Play.Tap("btn_play");
		Play.Do("wait 2");
		Assert.Equal("MenuGameCenter", Current());
		// Resume removes both and brings the loop back, playing and unmuted.
		Play.Tap("resume");
		Play.Do("wait 0.1");
		Assert.Null(Play.Drawn("resume"));
		Assert.Null(GUI.records.Find(r => string.IsNullOrEmpty(r.name)));
		Assert.True(Loop("intro_loop").isPlaying);
		Assert.False(Loop("intro_loop").mute);

		// The account screen's own pause shows no resume overlay; a later pause does.
		Play.Tap("btn_account");
		Play.Do("background", "foreground", "wait 0.5");
		Assert.Null(Play.Drawn("resume"));
		Play.Do("background");
		Assert.NotNull(Play.Drawn("resume"));
	}

	[Fact]
	public void M8_AchievementsScreenShowsSavedProgress()
	{
		// Sets 1234 coins, marks the first demon goal done and counts 25 demons toward the second.
		Play.Start(Prefs("PREF_THX_FOR_PLAYING_REWARD", 1, "PREF_COIN_COUNT", 1234, "ACHI_THROW_DEMON0_DONE", 1, "ACHI_THROW_DEMON1", 25));
		Play.Do("wait 3");
		Play.Tap("btn_achievements");
		Play.Do("wait 2");
		Assert.NotNull(Play.Drawn("Total: 1234"));
		// Labels come two per row, description then coins, so index 2 is the second row's
		// description.
		string second = GUI.records.FindAll(r => r.kind == "label")[2].name;
		Play.Tap("img_arrow_down");
		// One row a press: the second row moves up to the first.
		Assert.Equal(second, GUI.records.FindAll(r => r.kind == "label")[0].name);
		while (Play.Drawn("Destroy 50 demons") == null) Play.Tap("img_arrow_down");
		// Rows: frame, icon, coin icon, brown bar, yellow bar, description, coins. The finished
		// goal before it shows the finished icon and a full bar; 25 of 50 half a bar.
		GUIRecord row = Play.Drawn("Destroy 50 demons");
		// From the description at index: yellow bar -1, brown bar -2, icon -4, coins +1. The row
		// before ends at -6, so its description is at -7, its bars at -8 and -9 and its icon at
		// -11.
		int index = GUI.records.IndexOf(row);
		// The yellow bar's height over the brown one's is progress: 25 of 50 gives 0.5.
		Assert.Equal(0.5f, GUI.records[index - 1].rect.height / GUI.records[index - 2].rect.height, 2);
		Assert.Equal("icon_achievement", GUI.records[index - 4].name);
		Assert.Equal("250", GUI.records[index + 1].name);
		Assert.Equal("Destroy 20 demons", GUI.records[index - 7].name);
		Assert.Equal(1f, GUI.records[index - 8].rect.height / GUI.records[index - 9].rect.height, 2);
		Assert.Equal("icon_achievement_finished", GUI.records[index - 11].name);
	}

	[Fact]
	public void M9_ShareFromTheMenu()
	{
		Play.Start();
		Play.Do("wait 3");
		Play.Tap("btn_social_facebook");
		Play.Tap("btn_social_twitter");
		Play.Tap("btn_heyzap");
		Play.Tap("btn_other_games");
		// Once get, is, DeviceInfo and onUnityGameStarted calls are filtered out, the order is
		// exact. Heyzap is tracked after its call, the other shares before theirs.
		Assert.Equal(new[] {
			"trackEvent HeavenHell ShareFacebookMenu Launch 0",
			"shareOnFacebook facebook_image http://store.example/hhaf In HeavenHell you have to help angels get rid of the demons! You should try HeavenHell on the Play Store!",
			"trackEvent HeavenHell ShareTwitterMenu Launch 0",
			"shareOnTwitter You should try HeavenHell from @nelphygames on the Play Store! http://store.example/hhat",
			"startHeyzapButton You should try HeavenHell on the Play Store!",
			"trackEvent HeavenHell ShareHeyzapMenu Launch 0",
			"launchZaltevikReferenceList" },
			zaltevik.ZaltevikWrapper.calls.FindAll(c => !c.StartsWith("get") && !c.StartsWith("trackEvent DeviceInfo") && !c.StartsWith("is") && c != "onUnityGameStarted").ToArray());
	}

	[Fact]
	public void NavigationIsIgnoredWhileAScreenMoves()
	{
		Play.Start();
		Play.Do("wait 3");
		Play.Tap("btn_play");
		// During the move: Escape, the world screen's back button and the center's Achievements.
		Play.Do("key Escape", "tap 77 31", "tap 480 413", "wait 2");
		Assert.Equal("MenuWorld", Current());
		// Only the tap on Play was taken: the world screen's previous screen is still the center
		// one.
		Assert.Equal("MenuGameCenter", ZaltevikGUIMenu.instance.getCurrentScreen().getPreviousScreen().GetType().Name);
	}

	[Fact]
	public void EscapeOnTheRootScreenAsksForTheExitPopup()
	{
		Play.Start();
		Play.Do("wait 3");
		Play.Tap("btn_play");
		// From the world screen the first Escape only goes back. The second, on the root, asks for
		// the exit popup once, and the center screen stays in place at x 288.
		Play.Do("wait 2", "key Escape", "wait 2");
		Assert.Equal("MenuGameCenter", Current());
		Assert.DoesNotContain("launchExitPopUp", zaltevik.ZaltevikWrapper.calls);
		Play.Do("key Escape", "wait 2");
		Assert.Equal("MenuGameCenter", Current());
		Assert.Single(zaltevik.ZaltevikWrapper.calls.FindAll(c => c == "launchExitPopUp"));
		Assert.Equal(288, Mathf.Round(Play.Drawn("btn_play").rect.x));
	}

	[Fact]
	public void FirstStartAnalyticsOnlyOnce()
	{
		// Restarting with the returned prefs sends no DeviceInfo events the second time.
		string prefs = Play.Start();
		Play.Do("wait 1");
		Assert.Equal(8, zaltevik.ZaltevikWrapper.calls.FindAll(c => c.StartsWith("trackEvent DeviceInfo")).Count);
		Play.Start(prefs);
		Play.Do("wait 1");
		Assert.Empty(zaltevik.ZaltevikWrapper.calls.FindAll(c => c.StartsWith("trackEvent DeviceInfo")));
		Assert.Equal(1, PlayerPrefs.GetInt("PREF_FIRST_TIME_LAUNCH"));
	}

	[Fact]
	public void ThanksForPlayingOnlyOnceAndOnlyWithStars()
	{
		// The thanks popup needs the reward unset and some stars. A restart with the saved prefs
		// no longer shows it and keeps the 500 coins. A fresh start with no stars shows nothing
		// and has 0 coins.
		string prefs = Play.Start(Prefs("PREF_THX_FOR_PLAYING_REWARD", 0, "GAME_NB_STAR", 5));
		Play.Do("wait 3");
		Assert.NotNull(Play.Drawn("img_thx_for_playing"));
		Play.Start(prefs);
		Play.Do("wait 3");
		Assert.Null(Play.Drawn("img_thx_for_playing"));
		Assert.Equal(500, CoinManager.getCoinCount());

		Play.Start();
		Play.Do("wait 3");
		Assert.Null(Play.Drawn("img_thx_for_playing"));
		Assert.Equal(0, CoinManager.getCoinCount());
	}

	[Fact]
	public void AchievementsPagingStopsAtBothEnds()
	{
		Play.Start();
		Play.Do("wait 3");
		Play.Tap("btn_achievements");
		Play.Do("wait 2");
		// At the top of the list there is no up arrow.
		string first = GUI.records.FindAll(r => r.kind == "label")[0].name;
		Assert.Null(Play.Drawn("img_arrow_up"));
		GUIRecord down = Play.Drawn("img_arrow_down");
		int presses = 0;
		while (Play.Drawn("img_arrow_down") != null && presses < 100)
		{
			Play.Tap("img_arrow_down");
			presses++;
		}
		// 43 goals, four rows shown: the last row is the last goal after 39 presses.
		Assert.Equal(39, presses);
		// Label 6 is the last row's description. Tapping the kept record of the now hidden down
		// arrow must not move the list.
		string last = GUI.records.FindAll(r => r.kind == "label")[6].name;
		Play.Tap(down);
		Assert.Equal(last, GUI.records.FindAll(r => r.kind == "label")[6].name);
		// Paging all the way back up must take as many presses as the 39 down.
		while (Play.Drawn("img_arrow_up") != null && presses > -100)
		{
			Play.Tap("img_arrow_up");
			presses--;
		}
		Assert.Equal(0, presses);
		Assert.Equal(first, GUI.records.FindAll(r => r.kind == "label")[0].name);
		Assert.NotNull(Play.Drawn("img_arrow_down"));
	}

	[Fact]
	public void SoundAndMusicKeptAcrossStarts()
	{
		// Sound and music turned off survive a restart, and even the button click sound is muted.
		// Turning both on again is kept over the next restart too.
		string prefs = Play.Start();
		Play.Do("wait 3");
		Play.Tap("btn_son");
		Play.Tap("btn_melody");
		Play.Start(prefs);
		Play.Do("wait 3");
		Assert.NotNull(Play.Drawn("btn_muet"));
		Assert.NotNull(Play.Drawn("btn_melody_off"));
		Assert.True(Loop("intro_loop").mute);
		Play.Tap("btn_play");
		Assert.True(GameObject.Find("Audio: bt_up_sound_normal").GetComponent<AudioSource>().mute);
		Play.Do("wait 2");
		Play.Tap("btn_back");
		Play.Do("wait 2");
		Play.Tap("btn_muet");
		Play.Tap("btn_melody_off");
		Play.Start(prefs);
		Play.Do("wait 3");
		Assert.NotNull(Play.Drawn("btn_son"));
		Assert.NotNull(Play.Drawn("btn_melody"));
		Assert.False(Loop("intro_loop").mute);
	}
}

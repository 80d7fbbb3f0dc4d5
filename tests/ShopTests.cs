/*
 * Drives the game through the Play harness to check the shop, coin purchases, the no-more-ads tab,
 * achievements, banners and analytics events. Each test starts from a prefs string, taps draws by
 * texture or label name, and then reads back PlayerPrefs, the GUI records of the last frame and
 * the calls tallied on ZaltevikWrapper. OpenShop and PlayLevel1 chain the same tap-and-wait steps
 * from the menu. The name helpers pick draws by their order in GUI.records, so the indexes the
 * tests use depend on the order in which the shop draws its cells. Billing fires store callbacks
 * directly on the scene's callback manager, so a purchase is credited without any real payment.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using zaltevik;
using static Play;

public class ShopTests
{
	// Starts on those prefs and opens the shop.
	static string OpenShop(string prefs)
	{
		Play.Start(prefs);
		Play.Do("wait 3");
		Play.Tap("btn_shop");
		Play.Do("wait 2");
		return prefs;
	}

	static List<GUIRecord> All(string name)
	{
		// Every draw with exactly that name, in draw order. The list is empty when none was drawn.
		return GUI.records.FindAll(r => r.name == name);
	}

	// Taps the middle of the n-th draw of that name in the last frame.
	static void TapNth(string name, int n)
	{
		// Indexing throws when fewer than n+1 draws of that name exist, which makes the test fail
		// at the tap instead of tapping the wrong cell.
		Play.Tap(All(name)[n]);
	}

	// The texture drawn on the slot button under the n-th item (0-3 heads, 4-7 bodies).
	static string SlotButton(int n)
	{
		// Only the three slot textures are collected, so index n is the n-th slot whatever its
		// state. The 0-3 heads, 4-7 bodies mapping holds only while the shop draws four head cells
		// before four body cells.
		return GUI.records.FindAll(r => r.name == "btn_buy" || r.name == "btn_equip" || r.name == "btn_selected")[n].name;
	}

	static ZaltevikWrapperCallbackManager Billing()
	{
		// Unity's FindObjectOfType returns null when no such object is active, so a callback made
		// through this would then throw.
		return (ZaltevikWrapperCallbackManager)Object.FindObjectOfType(typeof(ZaltevikWrapperCallbackManager));
	}

	// From the menu's center screen into world 1 level 1, running.
	static void PlayLevel1()
	{
		// The 8-second wait after the level button leaves the level running before the caller's
		// moves or asserts.
		Play.Tap("btn_play");
		Play.Do("wait 2");
		Play.Tap("world1");
		Play.Do("wait 2");
		Play.Tap("btn_level_1");
		Play.Do("wait 8");
	}

	[Fact]
	public void S1_ItemsBuyEquipPreviewAndKeep()
	{
		// With 1000 coins the trace below is 1000 - 400 = 600 after the first head, then 600 - 500
		// = 100 after the second, too little for a third.
		string prefs = OpenShop(Prefs("PREF_FIRST_TIME_LAUNCH", 1, "PREF_COIN_COUNT", 1000));
		Assert.Equal("MenuShop", Current());
		Assert.NotNull(Play.Drawn("img_monocle_head_circle"));
		Assert.NotNull(Play.Drawn("400"));
		// 17 heads: the arrow scrolls 13 times, to the last one.
		for (int i = 0; i < 13; i++) TapNth("img_arrow_02", 0);
		Assert.NotNull(Play.Drawn("img_hellokitty_head_circle"));
		Assert.NotNull(Play.Drawn("8000"));
		Assert.Single(All("img_arrow_02"));
		for (int i = 0; i < 13; i++) TapNth("img_arrow_01", 0);
		Assert.NotNull(Play.Drawn("img_monocle_head_circle"));

		// Buy, equip; a second head equipped puts the first back to bought.
		TapNth("btn_buy", 0);
		Assert.NotNull(Play.Drawn("Total: 600"));
		Assert.Equal("btn_equip", SlotButton(0));
		Assert.Equal(1, PlayerPrefs.GetInt("ACHI_BUY_ITEM0"));
		TapNth("btn_equip", 0);
		Assert.Equal("btn_selected", SlotButton(0));
		TapNth("btn_buy", 0);
		TapNth("btn_equip", 0);
		Assert.Equal("btn_equip", SlotButton(0));
		Assert.Equal("btn_selected", SlotButton(1));
		Assert.Equal(100, PlayerPrefs.GetInt("PREF_COIN_COUNT"));

		// Too few coins: the popup, nothing bought.
		TapNth("btn_buy", 0);
		Play.Do("wait 2");
		Assert.NotNull(Play.Drawn("img_not_enough_coins"));
		Assert.Equal("btn_buy", SlotButton(2));
		Play.Tap("btn_close");
		Play.Do("wait 1");
		Assert.Null(Play.Drawn("img_not_enough_coins"));

		// The preview shows a held item, then the worn one again.
		GUIRecord item = Play.Drawn("img_swimmer_head_circle");
		// GUI rects count y from the top while the mouse position counts from the bottom, so the
		// centre's y is flipped with Screen.height.
		Vector3 pixel = new Vector3(item.rect.x + item.rect.width / 2, Screen.height - (item.rect.y + item.rect.height / 2), 0);
		Input.SetMouse(pixel, true, true, false);
		// One step per mouse state: while held, the swimmer head is drawn twice and the worn
		// footballeur head once; after release the two counts swap back.
		Engine.Step();
		Assert.Equal(2, All("img_swimmer_head_circle").Count);
		Assert.Single(All("img_footballeur_head_circle"));
		Input.SetMouse(pixel, false, false, true);
		Engine.Step();
		Assert.Single(All("img_swimmer_head_circle"));
		Assert.Equal(2, All("img_footballeur_head_circle").Count);

		// Kept across starts.
		OpenShop(prefs);
		Assert.NotNull(Play.Drawn("Total: 100"));
		Assert.Equal("btn_equip", SlotButton(0));
		Assert.Equal("btn_selected", SlotButton(1));
		Assert.Equal(2, All("img_footballeur_head_circle").Count);
	}

	[Fact]
	public void S1_BuyOnlyWithEnoughCoinsNeverBelowZero()
	{
		// 400 coins equal the first head's price, so the buy takes the balance to exactly 0; the
		// next buy must fail without going negative or marking the footballeur head.
		OpenShop(Prefs("PREF_FIRST_TIME_LAUNCH", 1, "PREF_COIN_COUNT", 400));
		TapNth("btn_buy", 0);
		Assert.Equal(0, PlayerPrefs.GetInt("PREF_COIN_COUNT"));
		Assert.Equal("btn_equip", SlotButton(0));
		TapNth("btn_buy", 0);
		Play.Do("wait 2");
		Assert.NotNull(Play.Drawn("img_not_enough_coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("PREF_COIN_COUNT"));
		Assert.Equal(0, PlayerPrefs.GetInt("img_footballeur_head_circle"));
		Assert.Equal(1, PlayerPrefs.GetInt("ACHI_BUY_ITEM0"));
	}

	[Fact]
	public void S1_EquipPerCharacterAndSlotAndRemoveClothes()
	{
		// Angel: monocle head and body bought, footballeur head bought; demon: worker head bought.
		OpenShop(Prefs("PREF_FIRST_TIME_LAUNCH", 1, "img_monocle_head_circle", 1, "img_monocle_body_circle", 1, "img_footballeur_head_circle", 1, "img_worker_head_circle", 1));
		TapNth("btn_equip", 0);
		// After the first equip, the monocle head's slot shows btn_selected and leaves the
		// btn_equip list, so index 1 is now the monocle body's button, slot 4.
		TapNth("btn_equip", 1);
		Assert.Equal("btn_selected", SlotButton(4));
		Play.Tap("btn_dress_up_your_demon");
		Assert.NotNull(Play.Drawn("img_worker_head_circle"));
		// On the demon's tab the worker head is the only btn_equip, so index 0 equips it in slot
		// 0.
		TapNth("btn_equip", 0);
		Assert.Equal("btn_selected", SlotButton(0));
		Play.Tap("btn_dress_up_your_angel");
		// The angel's head: the footballeur replaces the monocle, the angel's body and the
		// demon's head stay worn.
		Assert.Equal("btn_selected", SlotButton(0));
		// Back on the angel's tab the footballeur head (slot 1) is the only unworn head, so index
		// 0 is its button; the monocle head returns to btn_equip.
		TapNth("btn_equip", 0);
		Assert.Equal("btn_equip", SlotButton(0));
		Assert.Equal("btn_selected", SlotButton(1));
		Assert.Equal("btn_selected", SlotButton(4));
		Assert.Equal(2, PlayerPrefs.GetInt("img_worker_head_circle"));
		// Worn items are also stored as resource paths under per-character, per-slot keys.
		Assert.Equal("Items/img_footballeur_head_circle", PlayerPrefs.GetString("PREF_ITEM_ANGEL_HEAD"));
		Assert.Equal("Items/img_monocle_body_circle", PlayerPrefs.GetString("PREF_ITEM_ANGEL_BODY"));

		// Remove clothes: the angel's items go back to bought and nothing is worn; the demon keeps his.
		Play.Tap("btn_remove_clothes");
		Assert.Equal("btn_equip", SlotButton(1));
		Assert.Equal("btn_equip", SlotButton(4));
		Assert.Equal(1, PlayerPrefs.GetInt("img_footballeur_head_circle"));
		Assert.Equal(1, PlayerPrefs.GetInt("img_monocle_body_circle"));
		Assert.Same(ShopItemManager.emptyTexture, ShopItemManager.instance.angelHeadTexture);
		Assert.Same(ShopItemManager.emptyTexture, ShopItemManager.instance.angelBodyTexture);
		Assert.Equal(2, PlayerPrefs.GetInt("img_worker_head_circle"));
		Assert.Equal("img_worker_head_circle", ShopItemManager.instance.demonHeadTexture.name);
		// Worn again after a remove.
		TapNth("btn_equip", 0);
		Assert.Equal("btn_selected", SlotButton(0));
	}

	[Fact]
	public void S2_BuyCoinsOpensTheDialogAndStaysUnpaid()
	{
		OpenShop(Prefs("PREF_FIRST_TIME_LAUNCH", 1));
		// The coins tab has five buy buttons, one per pack; each donation is chosen from the
		// donate popup.
		Play.Tap("btn_buy_coins_off");
		for (int i = 0; i < 5; i++) TapNth("btn_buy", i);
		foreach (string donation in new[] { "btn_kids_donation", "btn_regular_donation", "btn_awesome_donation" })
		{
			Play.Tap("btn_donate");
			Play.Do("wait 2");
			Play.Tap(donation);
			Play.Do("wait 1");
		}
		// Starting a dialog is all these taps do: no purchase callback follows, so the balance
		// stays 0 and no reward popup is drawn.
		Assert.Equal(new[] { "startInAppDialog buy_coins_5000", "startInAppDialog buy_coins_10000", "startInAppDialog buy_coins_25000",
			"startInAppDialog buy_coins_50000", "startInAppDialog buy_coins_100000", "startInAppDialog small_donation",
			"startInAppDialog medium_donation", "startInAppDialog big_donation" }, ZaltevikWrapper.calls.FindAll(c => c.StartsWith("startInAppDialog")));
		Assert.Equal(0, PlayerPrefs.GetInt("PREF_COIN_COUNT"));
		Assert.NotNull(Play.Drawn("Total: 0"));
		Assert.Null(Play.Drawn("img_popup_donate_illustration"));
	}

	[Fact]
	public void S3_PaidCallbackGivesCoinsPopupAndBothLabels()
	{
		OpenShop(Prefs("PREF_FIRST_TIME_LAUNCH", 1));
		// Called as the store would after a paid purchase; 5000 coins give the +5000 popup and the
		// total label.
		Billing().CallbackItemPurchaseSuccess("buy_coins_5000");
		Play.Do("wait 2");
		Assert.NotNull(Play.Drawn("+5000"));
		Assert.NotNull(Play.Drawn("img_popup_donate_illustration"));
		Assert.NotNull(Play.Drawn("Total: 5000"));
		Play.Tap("btn_close");
		Play.Do("wait 1");
		Billing().CallbackItemPurchaseSuccess("small_donation");
		Play.Do("wait 2");
		int coins = PlayerPrefs.GetInt("PREF_COIN_COUNT");
		// A small donation adds 3000, 4000 or 5000, so the total is 8000, 9000 or 10000 and the
		// popup shows total minus 5000.
		Assert.True(coins == 8000 || coins == 9000 || coins == 10000, coins.ToString());
		Assert.NotNull(Play.Drawn("+" + (coins - 5000)));
		Assert.NotNull(Play.Drawn("Total: " + coins));
		Play.Tap("btn_close");
		Play.Do("wait 1");
		// The achievements screen's label.
		Play.Tap("btn_no_more_ads_off");
		Play.Tap("btn_complete_achievements");
		Play.Do("wait 2");
		Assert.Equal("MenuAchievements", Current());
		Assert.NotNull(Play.Drawn("Total: " + coins));
	}

	[Fact]
	public void S3_CoinsByProductAndStoreName()
	{
		OpenShop(Prefs("PREF_FIRST_TIME_LAUNCH", 1));
		int[] amounts = { 5000, 10000, 25000, 50000, 100000 };
		foreach (int amount in amounts)
		{
			// The bare product id and its store-prefixed form must credit the same amount; each is
			// measured as a difference, so the running balance does not matter.
			foreach (string product in new[] { "buy_coins_" + amount, "com.bradero.ios.item_buy_coins_" + amount })
			{
				int before = CoinManager.getCoinCount();
				Billing().CallbackItemPurchaseSuccess(product);
				Assert.Equal(amount, CoinManager.getCoinCount() - before);
			}
		}
		// Donations: random within their range, rounded down to 1000.
		string[] donations = { "small_donation", "medium_donation", "big_donation" };
		int[][] ranges = { new[] { 3000, 6000 }, new[] { 30000, 70000 }, new[] { 60000, 140000 } };
		for (int d = 0; d < donations.Length; d++)
		{
			// Twenty draws per donation: each gain must lie in [low, high) and be a multiple of
			// 1000, e.g. 3000, 4000 or 5000 for the small one.
			for (int i = 0; i < 20; i++)
			{
				int before = CoinManager.getCoinCount();
				Billing().CallbackItemPurchaseSuccess(donations[d]);
				int won = CoinManager.getCoinCount() - before;
				Assert.True(won >= ranges[d][0] && won < ranges[d][1] && won % 1000 == 0, donations[d] + " " + won);
			}
		}
	}

	[Fact]
	public void S4_NoMoreAdsRateShareAndAchievements()
	{
		// 9999 coins is one short of the 10000 the ad removal costs, so the first try shows the
		// popup.
		string prefs = OpenShop(Prefs("PREF_FIRST_TIME_LAUNCH", 1, "PREF_COIN_COUNT", 9999));
		Play.Tap("btn_no_more_ads_off");
		Play.Tap("btn_use_10000_coins");
		Play.Do("wait 2");
		Assert.NotNull(Play.Drawn("img_not_enough_coins"));
		Assert.False(ZaltevikAdManager.isAdRemoved);
		Play.Tap("btn_close");
		Play.Do("wait 1");

		// Rate: the store page and 150 coins.
		Play.Tap("btn_rate_the_game");
		Play.Do("wait 2");
		Assert.Equal(1, Calls("searchStoreForApplication com.bradero.android.heavenhell"));
		Assert.NotNull(Play.Drawn("+150"));
		Assert.Equal(10149, CoinManager.getCoinCount());
		Play.Tap("btn_close");
		Play.Do("wait 1");

		Play.Tap("btn_use_10000_coins");
		Assert.True(ZaltevikAdManager.isAdRemoved);
		Assert.Equal(1, PlayerPrefs.GetInt("PREF_AD_REMOVED"));
		Assert.Equal(149, CoinManager.getCoinCount());
		Assert.NotNull(Play.Drawn("img_no_more_ads_done"));
		Play.Tap("img_no_more_ads_done");
		Assert.Equal(149, CoinManager.getCoinCount());

		// Shares: posted, then 300 coins and DONE from their callback.
		Play.Tap("btn_share_on_fb");
		Play.Do("wait 2");
		Assert.Equal(1, Calls("shareOnFacebook "));
		Assert.NotNull(Play.Drawn("+300"));
		Play.Tap("btn_close");
		Play.Do("wait 1");
		Play.Tap("btn_share_on_tw");
		Play.Do("wait 2");
		Assert.Equal(1, Calls("shareOnTwitter "));
		Assert.Equal(749, CoinManager.getCoinCount());
		Assert.Equal(3, All("   DONE").Count);
		Play.Tap("btn_close");
		Play.Do("wait 1");

		Play.Tap("btn_complete_achievements");
		Play.Do("wait 2");
		Assert.Equal("MenuAchievements", Current());

		// Kept across starts: ads stay removed and the button stays done.
		OpenShop(prefs);
		Play.Tap("btn_no_more_ads_off");
		Assert.NotNull(Play.Drawn("img_no_more_ads_done"));
		Assert.Null(Play.Drawn("btn_use_10000_coins"));
		Assert.Equal(3, All("   DONE").Count);
	}

	[Fact]
	public void S4_ShareAndRateRewardOnlyOnce()
	{
		// From 0 coins the three rewards give 150 + 300 + 300 = 750. A second tap still calls the
		// store or the share again, but no reward popup opens.
		string prefs = OpenShop(Prefs("PREF_FIRST_TIME_LAUNCH", 1));
		Play.Tap("btn_no_more_ads_off");
		foreach (string button in new[] { "btn_rate_the_game", "btn_share_on_fb", "btn_share_on_tw" })
		{
			Play.Tap(button);
			Play.Do("wait 2");
			Play.Tap("btn_close");
			Play.Do("wait 1");
			Play.Tap(button);
			Play.Do("wait 2");
			Assert.Null(Play.Drawn("btn_close"));
		}
		Assert.Equal(750, CoinManager.getCoinCount());
		Assert.Equal(2, Calls("searchStoreForApplication"));
		Assert.Equal(2, Calls("shareOnFacebook"));
		Assert.Equal(2, Calls("shareOnTwitter"));
		// After the new start the balance is still 750, and each tap reaches its call once more.
		OpenShop(prefs);
		Play.Tap("btn_no_more_ads_off");
		foreach (string button in new[] { "btn_rate_the_game", "btn_share_on_fb", "btn_share_on_tw" }) Play.Tap(button);
		Assert.Equal(750, CoinManager.getCoinCount());
		Assert.Equal(1, Calls("searchStoreForApplication"));
		Assert.Equal(1, Calls("shareOnTwitter"));
	}

	[Fact]
	public void Achievements_TiersPayOnceCountAloneAndQueue()
	{
		// The buy-item tiers 5 and 10 are one buy away; the tier 15 has its own count.
		OpenShop(Prefs("PREF_FIRST_TIME_LAUNCH", 1, "PREF_COIN_COUNT", 2000, "ACHI_BUY_ITEM0", 4, "ACHI_BUY_ITEM1", 9, "ACHI_BUY_ITEM2", 2));
		TapNth("btn_buy", 0);
		Assert.Equal(2000 - 400 + 500 + 1000, CoinManager.getCoinCount());
		Assert.Equal(5, PlayerPrefs.GetInt("ACHI_BUY_ITEM0"));
		Assert.Equal(10, PlayerPrefs.GetInt("ACHI_BUY_ITEM1"));
		Assert.Equal(3, PlayerPrefs.GetInt("ACHI_BUY_ITEM2"));
		Assert.Equal(1, PlayerPrefs.GetInt("ACHI_BUY_ITEM0_DONE"));
		Assert.Equal(1, PlayerPrefs.GetInt("ACHI_BUY_ITEM1_DONE"));
		// One popup after the other.
		Play.Do("wait 1");
		Assert.NotNull(Play.Drawn("Buy 5 items in the store"));
		Assert.NotNull(Play.Drawn("+500"));
		Assert.Null(Play.Drawn("Buy 10 items in the store"));
		Play.Do("wait 5");
		Assert.NotNull(Play.Drawn("Buy 10 items in the store"));
		Assert.NotNull(Play.Drawn("+1000"));
		Play.Do("wait 6");
		Assert.Null(Play.Drawn("Buy 10 items in the store"));

		// Done tiers no longer count nor pay; the others go on.
		TapNth("btn_buy", 0);
		// The second head costs 500 (3100 - 500); finished tiers keep 5 and 10, pay nothing and
		// open no popup.
		Assert.Equal(3100 - 500, CoinManager.getCoinCount());
		Assert.Equal(5, PlayerPrefs.GetInt("ACHI_BUY_ITEM0"));
		Assert.Equal(10, PlayerPrefs.GetInt("ACHI_BUY_ITEM1"));
		Assert.Equal(4, PlayerPrefs.GetInt("ACHI_BUY_ITEM2"));
		Play.Do("wait 1");
		Assert.Null(Play.Drawn("Buy 5 items in the store"));
	}

	[Fact]
	public void P1_AdsFollowTheirRules()
	{
		Play.Start(Prefs("PREF_FIRST_TIME_LAUNCH", 1));
		Play.Do("wait 3");
		PlayLevel1();
		// No banner before the first popup.
		Assert.Equal(0, Calls("createBanner") + Calls("showBanner"));
		Play.Do("move Angel 0 -14", "wait 4");
		Assert.NotNull(Play.Drawn("img_sprite_mission_failed"));
		Assert.Equal(1, Calls("createBanner 3"));
		Assert.True(ZaltevikWrapper.getInstance().bannerShown);
		// World 1 level 1 is in the table: hidden while playing; shown while paused.
		Play.Tap("btn_popup_replay");
		Play.Do("wait 8");
		Assert.False(ZaltevikWrapper.getInstance().bannerShown);
		Play.Tap("btn_popup_pause");
		Assert.True(ZaltevikWrapper.getInstance().bannerShown);
		Play.Tap("resume");
		Assert.False(ZaltevikWrapper.getInstance().bannerShown);
		// Level 2 is not in the table: shown while playing; the menu hides it.
		PlayerPrefs.SetInt("WORLD1MAX_LEVEL", 1);
		Play.Tap("btn_popup_pause");
		Play.Tap("main_menu");
		Play.Do("wait 4");
		Assert.False(ZaltevikWrapper.getInstance().bannerShown);
		Play.Tap("btn_level_2");
		Play.Do("wait 8");
		Assert.True(ZaltevikWrapper.getInstance().bannerShown);
		Assert.Equal(1, Calls("createBanner"));
	}

	[Fact]
	public void P1_NoAdOnceRemoved()
	{
		// Removed in the shop after the banner was made: never shown again, nor after a restart.
		string prefs = Prefs("PREF_FIRST_TIME_LAUNCH", 1, "PREF_COIN_COUNT", 10000);
		Play.Start(prefs);
		Play.Do("wait 3");
		PlayLevel1();
		Play.Do("move Angel 0 -14", "wait 4");
		Assert.True(ZaltevikWrapper.getInstance().bannerShown);
		Play.Tap("btn_shop");
		Play.Do("wait 4");
		Assert.Equal("MenuShop", Current());
		Play.Tap("btn_no_more_ads_off");
		Play.Tap("btn_use_10000_coins");
		Assert.Equal(1, PlayerPrefs.GetInt("PREF_AD_REMOVED"));
		foreach (string start in new[] { "same", "restart" })
		{
			if (start == "restart")
			{
				Play.Start(prefs);
				Play.Do("wait 3");
			}
			else
			{
				Play.Tap("btn_back");
				Play.Do("wait 2");
			}
			Assert.Equal("MenuGameCenter", Current());
			// A whole level with pause, fail and home must add no showBanner call. createBanner
			// reads 1 in the same run (the earlier one) and 0 after the restart.
			int shown = Calls("showBanner");
			PlayLevel1();
			Play.Tap("btn_popup_pause");
			Play.Tap("resume");
			Play.Do("move Angel 0 -14", "wait 4");
			Assert.NotNull(Play.Drawn("img_sprite_mission_failed"));
			Play.Tap("btn_popup_home");
			Play.Do("wait 4");
			Assert.Equal(shown, Calls("showBanner"));
			Assert.Equal(start == "same" ? 1 : 0, Calls("createBanner"));
			Assert.False(ZaltevikWrapper.getInstance().bannerShown);
		}
	}

	[Fact]
	public void P2_AnalyticsEvents()
	{
		// Set so that one buy finishes the 5-item tier and one star-winning run brings world 1
		// from 59 to 60 stars.
		string prefs = Prefs("PREF_FIRST_TIME_LAUNCH", 1, "PREF_COIN_COUNT", 400, "ACHI_BUY_ITEM0", 4, "WORLD1_NB_STAR", 59, "GAME_NB_STAR", 59);
		OpenShop(prefs);
		string udid = ZaltevikWrapper.getInstance().getDeviceUDID();
		TapNth("btn_buy", 0);
		TapNth("btn_equip", 0);
		Assert.Equal(1, Calls("trackEvent HeavenHell " + udid + "IBuy IBuyimg_monocle_head 0"));
		Assert.Equal(1, Calls("trackEvent HeavenHell " + udid + "IEquip IEquipimg_monocle_head 0"));
		// A tier finished: its end event and its time event.
		Assert.Equal(1, Calls("trackEvent HeavenHell AEnd 0501AEnd 0"));
		Assert.Equal(1, Calls("trackEvent HeavenHell 0501AEndTime "));
		Play.Tap("btn_back");
		Play.Do("wait 2");
		PlayLevel1();
		Assert.Equal(1, Calls("trackEvent HeavenHell L" + udid + "Start L1StartW1 0"));
		// Win with the star: world 1 reaches 60 stars, the all-stars event once.
		Play.Do("move Angel -12 2", "wait 1", "move Demon 0 -14", "wait 1", "move DemonFixed 0 -14", "wait 6");
		// The first win sends the star, win and all-stars events.
		Assert.NotNull(Play.Drawn("img_sprite_congratulation"));
		Assert.Equal(1, Calls("trackEvent HeavenHell L1Star L1StarW1 0"));
		Assert.Equal(1, Calls("trackEvent HeavenHell LEndWin L1EndWinW1 0"));
		Assert.Equal(1, Calls("trackEvent HeavenHell WAllStar W1 0"));
		Play.Tap("btn_popup_replay");
		Play.Do("wait 8");
		Assert.Equal(1, Calls("trackEvent HeavenHell LEndReplay L1EndReplayW1 0"));
		// A second win after the replay adds a win event, but the all-stars event stays at one.
		Play.Do("move Angel -12 2", "wait 1", "move Demon 0 -14", "wait 1", "move DemonFixed 0 -14", "wait 6");
		Assert.Equal(2, Calls("trackEvent HeavenHell LEndWin L1EndWinW1 0"));
		Assert.Equal(1, Calls("trackEvent HeavenHell WAllStar W1 0"));
	}
}

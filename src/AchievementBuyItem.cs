/*
 * Defines the store-purchase counting achievement in eight tiers. Goals, coin rewards and tracking
 * IDs line up by index, so buying 5 items pays 500 coins under ID 0501.
 */
using UnityEngine;

public class AchievementBuyItem : AchievementCount {

	public static string Key = "ACHI_BUY_ITEM";

	public AchievementBuyItem() {
		mKey = Key;

		icon = ZaltevikTextureManager.GetTexture("BtnAchievements/icon_achievement");

		goalArray = new[] { 5  , 10  , 15  , 20  , 25  , 30  , 40  , 50  };
		coinArray = new[] { 500, 1000, 1500, 2000, 2500, 3000, 4000, 5000};
		iDArray = new[] { "0501", "0502", "0503", "0504", "0505", "0506", "0507", "0508"};

		descriptionArray = new string[goalArray.Length];
		for (int x = 0; x < goalArray.Length; ++x) {
			descriptionArray[x] = "Buy " + goalArray[x] + " items in the store";
		}

		// This call must come last, because it sizes its state from goalArray and reads progress
		// under mKey, both set above.
		InitAchievement();
	}
}

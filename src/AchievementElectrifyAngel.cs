/*
 * Counts electrified angels in five tiers with index-aligned goals, coins and IDs, so 10 angels
 * pays 100 coins under 0701. The angel electrify animation advances this counter.
 */
using UnityEngine;

public class AchievementElectrifyAngel : AchievementCount {

	public static string Key = "ACHI_ELECTRIFY_ANGEL";
	
	public AchievementElectrifyAngel() {
		mKey = Key;

		icon = ZaltevikTextureManager.GetTexture("BtnAchievements/icon_achievement");

		goalArray = new[] { 10  , 50   , 100  , 250   , 500 };
		coinArray = new[] { 100 , 250  , 500  , 1000  , 2000 };
		iDArray = new[] { "0701", "0702", "0703", "0704", "0705"};

		descriptionArray = new string[goalArray.Length];
		for (int x = 0; x < goalArray.Length; ++x) {
			descriptionArray[x] = "Electrify " + goalArray[x] + " angels";
		}

		InitAchievement();
	}
}

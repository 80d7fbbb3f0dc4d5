/*
 * Counts saved angels in six tiers; goal, coin and ID arrays align by index, so 1000 angels pays
 * 5000 coins under 0306. The angel win animation advances it.
 */
using UnityEngine;

public class AchievementSaveAngel : AchievementCount {

	public static string Key = "ACHI_SAVE_ANGEL";

	public AchievementSaveAngel() {
		mKey = Key;
		
		icon = ZaltevikTextureManager.GetTexture("BtnAchievements/icon_achievement");

		goalArray = new[] { 20  , 50   , 100  , 250  , 500  , 1000 };
		coinArray = new[] { 100 , 250  , 500  , 1000 , 2000 , 5000 };
		iDArray = new[] { "0301", "0302", "0303", "0304", "0305", "0306"};
		
		descriptionArray = new string[goalArray.Length];
		for (int x = 0; x < goalArray.Length; ++x) {
			descriptionArray[x] = "Save " + goalArray[x] + " angels";
		}

		InitAchievement();
	}
}

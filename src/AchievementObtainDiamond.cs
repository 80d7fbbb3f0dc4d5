/*
 * Counts diamonds obtained in six tiers from 20 to 1000. The arrays align by index, so 20 diamonds
 * pays 100 coins under ID 0201, and InitAchievement runs after they are filled.
 */
using UnityEngine;

public class AchievementObtainDiamond : AchievementCount {

	public static string Key = "ACHI_OBTAIN_DIAMOND";
	
	public AchievementObtainDiamond() {
		mKey = Key;

		icon = ZaltevikTextureManager.GetTexture("BtnAchievements/icon_achievement");
		
		goalArray = new[] { 20  , 50   , 100  , 250  , 500 , 1000 };
		coinArray = new[] { 100 , 200  , 400  , 800  , 1500, 3000 };
		iDArray = new[] { "0201", "0202", "0203", "0204", "0205", "0206"};
		
		descriptionArray = new string[goalArray.Length];
		for (int x = 0; x < goalArray.Length; ++x) {
			descriptionArray[x] = "Obtain " + goalArray[x] + " diamonds";
		}

		InitAchievement();
	}
}

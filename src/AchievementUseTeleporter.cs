/*
 * Counts teleporter uses in six tiers from 10 to 1000, with index-aligned rewards such as 4000
 * coins under 0606. InitAchievement follows the array setup because it sizes its state from
 * goalArray.
 */
using UnityEngine;

public class AchievementUseTeleporter : AchievementCount {

	public static string Key = "ACHI_USE_TELEPORTER";
	
	public AchievementUseTeleporter() {
		mKey = Key;

		icon = ZaltevikTextureManager.GetTexture("BtnAchievements/icon_achievement");

		goalArray = new[] { 10  , 50   , 100  , 250  , 500  , 1000 };
		coinArray = new[] { 100 , 250  , 500  , 1000 , 2000 , 4000 };
		iDArray = new[] { "0601", "0602", "0603", "0604", "0605", "0606"};
		
		descriptionArray = new string[goalArray.Length];
		for (int x = 0; x < goalArray.Length; ++x) {
			descriptionArray[x] = "Use the teleporter " + goalArray[x] + " times";
		}
		
		InitAchievement();
	}
}

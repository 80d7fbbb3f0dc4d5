/*
 * Counts destroyed demons in six index-aligned tiers, so 250 demons pays 1000 coins under 0404.
 * AnimateDemonScript increments it each time a demon is pushed away.
 */
using UnityEngine;

public class AchievementThrowDemon : AchievementCount {

	public static string Key = "ACHI_THROW_DEMON";
	
	public AchievementThrowDemon() {
		mKey = Key;
		
		icon = ZaltevikTextureManager.GetTexture("BtnAchievements/icon_achievement");
		
		goalArray = new[] { 20  , 50   , 100  , 250  , 500  , 1000 };
		coinArray = new[] { 100 , 250  , 500  , 1000 , 2000 , 5000 };
		iDArray = new[] { "0401", "0402", "0403", "0404", "0405", "0406"};
		
		descriptionArray = new string[goalArray.Length];
		for (int x = 0; x < goalArray.Length; ++x) {
			descriptionArray[x] = "Destroy " + goalArray[x] + " demons";
		}

		InitAchievement();
	}
}

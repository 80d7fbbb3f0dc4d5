/*
 * Gives stars cyan lens-flare settings. A star pickup counts only while the game is running and
 * the collider is on the Character layer, and each counted hit calls incrementCount on the diamond
 * achievement.
 */
using UnityEngine;
using zaltevik;

public class StarScript : ZaltevikStarScript {

	int characterLayer;

	public override void initLensFlare()
	{
		setLensFlareColor(Color.cyan);
		setMinLensBrightness(.5f);
		setMaxLensBrightness(.8f);
		useOneStarSound = false;
		// The layer index is looked up once here and reused for each collision check.
		characterLayer = LayerMask.NameToLayer("Character");
	}

	public override bool checkStarCollision(Collider _Other){

		if(ZaltevikGameManager.gameMode != ZaltevikGameManager.GAME_MODE.RUNNING) return false;

		if( _Other.gameObject.layer == characterLayer)
		{
			((AchievementObtainDiamond)AchievementManager.instance.achievementDictionnary[AchievementObtainDiamond.Key]).incrementCount();

			return true;
		}
		return false;
	}
}

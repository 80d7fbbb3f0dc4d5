/*
 * Overrides the win so it applies only during a running game: it records the win, moves the mode
 * to BEFORE_END and has the finish-world achievement check the current world.
 */
using UnityEngine;

public class MyZaltevikGameManager : ZaltevikGameManager {

	public override void finishGameAndWin() {
		//if already won or lost, we don't call finish game
		if(ZaltevikGameManager.gameMode != ZaltevikGameManager.GAME_MODE.RUNNING)
			return;
		
		ZaltevikGameManager.gameState = ZaltevikGameManager.GAME_STATE.WON;
		ZaltevikGameManager.gameMode = ZaltevikGameManager.GAME_MODE.BEFORE_END;

		(AchievementManager.instance.achievementDictionnary[AchievementFinishWorld.Key] as AchievementFinishWorld).checkIfAccomplished(ZaltevikGameManager.CURRENT_WORLD);
	}
}

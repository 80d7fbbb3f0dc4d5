using UnityEngine;
using zaltevik;

/// <summary>
/// Class that represents a basic achievement : simple one that goes from 0 to unlocked
/// </summary>
public class AchievementBasic : Achievement {

	/// <summary>
	/// Returns the status of the achievement
	/// </summary>
	public float getStatus(){return isAccomplished()?1f:0f;}
	
	/// <summary>
	/// Check if this achievement is completed
	/// </summary>
	public bool isAccomplished()
	{
		// The saved flag is "<mKey>_DONE". When it is missing the default is 0, meaning not done.
		return PlayerPrefs.GetInt(mKey+"_DONE", 0) == 1 ? true: false;
	}
	
	/// <summary>
	/// Once completed set this achievement as accomplished
	/// </summary>
	public void setAccomplished()
	{
		// Coins, the notice and the event come only the first time, while the flag is unset.
		if(!isAccomplished())
		{
		  // Throws if mKey was not registered in AchievementManager.Awake.
		  Achievement achievement = AchievementManager.instance.achievementDictionnary[mKey];
		  AchievementManager.instance.startDisplayAchievement(achievement);
		  CoinManager.addCoins(achievement.coin);
		  
		  PlayerPrefs.SetInt(mKey+"_DONE", 1);
		  
		  ZaltevikWrapper.getInstance().trackEvent("HeavenHell", "AEnd", iD + "AEnd", 0);
		}
	}
}

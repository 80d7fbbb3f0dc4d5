/*
 * Rewards three-starring every level of a world, with one tier for each world from 1 to 6. Unlike
 * the counter achievements, it keeps no progress in memory. getStatus recounts stars from
 * PlayerPrefs on every call, and the finished flag lives under mKey + world + "_DONE".
 * checkIfAccomplished is the entry point and pays out through setAccomplished once the ratio
 * reaches 1.
 */
using UnityEngine;

public class AchievementFinishWorld : Achievement {

	public static string Key = "ACHI_FINISH_WORLD";
	private int[] mCoinArray;
	private string[] mDescriptionArray;
	private string[] mIDArray;

	public int[] coinArray {
		get { return mCoinArray; }
		set { mCoinArray = value; }
	}
	
	public string[] descriptionArray {
		get { return mDescriptionArray; }
		set { mDescriptionArray = value; }
	}
	
	public string[] iDArray {
		get { return mIDArray; }
		set { mIDArray = value; }
	}

	public AchievementFinishWorld() {
		mKey = Key;
		
		icon = ZaltevikTextureManager.GetTexture("BtnAchievements/icon_achievement");

		// Entries are indexed by world minus one, so world 1 pays 1000 coins under ID 0101.
		mCoinArray = new[] {1000, 2000, 3000, 4000, 5000, 6000};
		mDescriptionArray = new string[mCoinArray.Length];
		mIDArray = new[] {"0101", "0102", "0103", "0104", "0105", "0106"};
		for (int x = 0; x < mCoinArray.Length; ++x) {
			mDescriptionArray[x] = "Finish World " + (x + 1) + " with 3 stars";
		}
	}
	
	public void checkIfAccomplished(int iWorld) {
		if (isAccomplished(iWorld)) {
			return;
		}
		if (getStatus(iWorld) >= 1) {
			setAccomplished(iWorld);
		}
	}

	public float getStatus(int iWorld) {
		if (isAccomplished(iWorld)) {
			return 1.0f;
		}

		// Only levels whose stored star count is exactly 3 are counted. If a world had 20 levels
		// and 15 had three stars, this would return 0.75.
		int nbCollected = 0;
		for (int x = 1; x <= ZaltevikGameManager.NB_LEVEL_PER_WORLD; ++x) {
			if (PlayerPrefs.GetInt("WORLD" + iWorld + "LEVEL" + x + "_NB_STAR", 0) == 3) {
				nbCollected++;
			}
		}
		return (float)nbCollected / ZaltevikGameManager.NB_LEVEL_PER_WORLD;
	}
	
	public bool isAccomplished(int iWorld) {
		return (PlayerPrefs.GetInt(mKey + iWorld + "_DONE", 0) == 1);
	}

	void setAccomplished(int iWorld) {
		// The done check is repeated here so a direct call cannot pay twice. iWorld must lie
		// between 1 and 6, or the array lookups below fail.
		if (isAccomplished(iWorld)) {
			return;
		}

		Achievement tAchievement = AchievementManager.instance.achievementDictionnary[mKey];
		AchievementFinishWorld tAchievementFinishWorld = (AchievementFinishWorld)tAchievement;
		AchievementManager.instance.startDisplayAchievement(new Achievement(tAchievement.icon, tAchievementFinishWorld.mDescriptionArray[iWorld - 1], tAchievementFinishWorld.mCoinArray[iWorld - 1]));
		CoinManager.addCoins(tAchievementFinishWorld.mCoinArray[iWorld - 1]);
		
		PlayerPrefs.SetInt(mKey + iWorld + "_DONE", 1);
		
		zaltevik.ZaltevikWrapper.getInstance().trackEvent("HeavenHell", "AEnd", mIDArray[iWorld - 1] + "AEnd", 0);
		zaltevik.ZaltevikWrapper.getInstance().trackEvent("HeavenHell", mIDArray[iWorld - 1] + "AEndTime", zaltevik.ZaltevikWrapper.getInstance().getTotalTimeSpentOnApplication()/(60 * 1000) + "AEndTime", 0);
	}
}

/*
 * Tracks a tiered counter achievement in PlayerPrefs. Each tier index i keeps its own count under
 * mKey + i and a finished flag under mKey + i + "_DONE". Subclasses fill the index-aligned goal,
 * coin, description and ID arrays and then call InitAchievement, which loads both values into
 * memory. incrementCount advances every unfinished tier, and when a tier's ratio reaches 1,
 * setAccomplished shows the popup, pays the coins and stores the flag.
 */
using UnityEngine;

public class AchievementCount : Achievement {

	private int[] mGoalArray;
	private int[] mCoinArray;
	private string[] mDescriptionArray;
	private string[] mIDArray;
	private bool[] mIsAccomplished;
	private int[] mValues;

	public AchievementCount() {
	}

	public int[] goalArray {
		get { return mGoalArray; }
		set { mGoalArray = value; }
	}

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

	/// <summary>
	/// Needs mKey and goalArray set first, because incrementCount and getStatus read the arrays
	/// built here.
	/// </summary>
	public void InitAchievement() {
		mIsAccomplished = new bool[mGoalArray.Length];
		for (int i = 0; i < mGoalArray.Length; ++i) {
			mIsAccomplished[i] = isAccomplished(i);
		}

		mValues = new int[mGoalArray.Length];
		for (int i = 0; i < mGoalArray.Length; ++i) {
			mValues[i] = PlayerPrefs.GetInt(mKey + i, 0);
		}
	}
	
	public void incrementCount() {
		for (int i = 0; i < mGoalArray.Length; ++i) {
			if (mIsAccomplished[i]) {
				continue;
			}

			// The stored count is written before the cached one. With goal 5, the fifth call makes
			// getStatus 5 / 5 = 1 and finishes the tier.
			PlayerPrefs.SetInt(mKey + i, mValues[i] + 1);
			mValues[i] = mValues[i] + 1;
			if (getStatus(i) >= 1) {
				setAccomplished(i);
			}
		}
	}
	
	public bool isAccomplished(int iIndex) {
		return (PlayerPrefs.GetInt(mKey + iIndex + "_DONE", 0) == 1);
	}
	
	void setAccomplished(int iIndex) {
		// The text and coins come from the instance registered under mKey, cast to
		// AchievementCount, not from this object.
		Achievement tAchievement = AchievementManager.instance.achievementDictionnary[mKey];
		AchievementCount tAchievementCount = (AchievementCount)tAchievement;
		AchievementManager.instance.startDisplayAchievement(new Achievement(tAchievement.icon, tAchievementCount.descriptionArray[iIndex], tAchievementCount.coinArray[iIndex]));
		CoinManager.addCoins(tAchievementCount.coinArray[iIndex]);
		
		PlayerPrefs.SetInt(mKey + iIndex + "_DONE", 1);
		mIsAccomplished[iIndex] = true;
		
		zaltevik.ZaltevikWrapper.getInstance().trackEvent("HeavenHell", "AEnd", mIDArray[iIndex] + "AEnd", 0);
		zaltevik.ZaltevikWrapper.getInstance().trackEvent("HeavenHell", mIDArray[iIndex] + "AEndTime", zaltevik.ZaltevikWrapper.getInstance().getTotalTimeSpentOnApplication()/(60 * 1000) + "AEndTime", 0);
	}

	/// <summary>
	/// Finished tiers report 1; otherwise the result is count over goal, so 3 of 10 gives 0.3.
	/// </summary>
	public float getStatus(int iIndex) {
		if (mIsAccomplished[iIndex]) {
			return 1.0f;
		}
		return (float)mValues[iIndex] / (float)mGoalArray[iIndex];
	}
}

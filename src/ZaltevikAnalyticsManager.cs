using UnityEngine;
using zaltevik;

public class ZaltevikAnalyticsManager : MonoBehaviour {

	//Single instance of the class
	private static ZaltevikAnalyticsManager an_Instance = null;
	//Getter for the instance, will create the instance object if it is not present
	public static ZaltevikAnalyticsManager instance {
		get {
			if (an_Instance == null) {
				an_Instance = FindObjectOfType(typeof(ZaltevikAnalyticsManager)) as ZaltevikAnalyticsManager;
				if (an_Instance == null) {
					ZaltevikUtil.showLog("Could not locate an ZaltevikAnalyticsManager object. Creating one...");
					//Create an object in the scene to track an_Instance
					GameObject obj = GameObject.Find("UIManager");
					if(obj == null){
						obj = new GameObject("ZaltevikAnalyticsManager");
					}
					an_Instance = obj.AddComponent(typeof(ZaltevikAnalyticsManager)) as ZaltevikAnalyticsManager;
				}
			}
			return an_Instance;
		}
	}

	/// <summary>
	/// Track an analytics event
	/// </summary>
	/// <param name="_category">Category.</param>
	/// <param name="_action">Action.</param>
	/// <param name="_label">Label.</param>
	/// <param name="_val">Value.</param>
	public void TrackEvent(string _category, string _action, string _label, int _val){
		ZaltevikWrapper.getInstance ().trackEvent (_category, _action, _label, _val);
	}

	/// <summary>
	/// Sends the all-stars event at most once per world: the _ALL_STAR_UNIQUE flag is checked first
	/// and set right after tracking, and it persists in PlayerPrefs.
	/// </summary>
	public void sendWorlAllStarUnique (int _world)
	{
		int isWorldAllStar = PlayerPrefs.GetInt ("WORLD" + _world + "_ALL_STAR_UNIQUE");
		int starsInWorld = PlayerPrefs.GetInt ("WORLD" + _world + "_NB_STAR");

		// Full marks means three stars on every level, e.g. 10 levels per world needs 30 stars. A
		// world with no saved keys reads 0 for both values.
		if(isWorldAllStar == 0 && starsInWorld == ZaltevikGameManager.NB_LEVEL_PER_WORLD*3){
			instance.TrackEvent ("HeavenHell", "WAllStar", "W" + _world, 0);
            PlayerPrefs.SetInt("WORLD" + _world + "_ALL_STAR_UNIQUE", 1);
		}
	}
}

/*
 * Keeps the player's star progress in PlayerPrefs in step with a remote profile service and with
 * local results. getProfile downloads per-level star counts and merges each level through
 * updateData, which keeps the higher of the local and remote values and pushes local values back
 * through updateProfile when they are higher. It then recomputes unlocks and refreshes the
 * registered world and level menus. The game-side methods update per-level stars, the world and
 * game totals, the max level per world and MAX_WORLD. setMenuLevelSelection and
 * setMenuWorldSelection must be called before StartGetProfile, which otherwise only logs.
 */
using UnityEngine;
using System.Collections;
using zaltevik;

public class ZaltevikAccountDataManager : MonoBehaviour {
	
	private static ZaltevikAccountDataManager accountData_Instance = null;
    /// <summary>
    /// Lazy singleton: it reuses an instance already in the scene, otherwise it attaches a new one
    /// to the GameObject named UIManager, or to a new GameObject when none exists.
    /// </summary>
    public static ZaltevikAccountDataManager instance {
        get {
            if (!accountData_Instance) {
                accountData_Instance = FindObjectOfType(typeof (ZaltevikAccountDataManager)) as ZaltevikAccountDataManager;
                if (!accountData_Instance) {
					ZaltevikUtil.showLog("Could not locate an ZaltevikAccountDataManager object. Creating one...");
					GameObject accountDataGO = GameObject.Find("UIManager");
					
					if(!accountDataGO){
               			accountDataGO = new GameObject("ZaltevikAccountDataManager");
					}
					accountData_Instance = accountDataGO.AddComponent(typeof(ZaltevikAccountDataManager)) as ZaltevikAccountDataManager;
                }
            }
            return accountData_Instance;
        }
    }
	
	private ZaltevikMenuLevel levelSelection;
	private ZaltevikMenuWorld worldSelection;
	/// <summary>
	/// Set when a merge raised a local value; getProfile refreshes the menus only when it is true.
	/// </summary>
	private bool dataUpdated;
	
	/// <summary>
	/// Status passed to the level menu while the profile is fetched.
	/// </summary>
	public enum STATUS {
			LOADING = 0,
			DONE = 1,
			ERROR = 2,
			NO_ACCOUNT = 3
	}
	
    public void setMenuLevelSelection(ZaltevikMenuLevel _levelSelection) {
		levelSelection = _levelSelection;
    }
	
    public void setMenuWorldSelection(ZaltevikMenuWorld _worldSelection) {
		worldSelection = _worldSelection;
    }
	
	public void StartUpdateProfile(int world, int level, int nbStar) {
        StartCoroutine(updateProfile(world, level, nbStar));
    }
    
	/// <summary>
	/// Runs only when an account exists. It sends world, level and star count as query parameters;
	/// the outcome is only logged and nothing is retried.
	/// </summary>
	private IEnumerator updateProfile(int world, int level, int nbStar) {
		if (ZaltevikWrapper.getInstance().isAccountCreated()) {
			WWW www = new WWW("http://profile-api.example/heavenhell/update/profile?udid=" + ZaltevikWrapper.getInstance().getDeviceUDID() + "&update=" + world + "," + level + "," + nbStar);
			
			yield return www;

			if (www.error == null) {
				ZaltevikUtil.showLog("Score saved to server");
			} else {
				ZaltevikUtil.showLog("ERROR: " + www.error, 2);
				yield return null;
			}
		}
	}
	
	public void StartGetProfile(){
		if (levelSelection == null){
			ZaltevikUtil.showLog("You have to call ZaltevikAccountDataManager.instance.setMenuLevelSelection in MenuLevel defineScreen", 1);
			return;
		} 
		if (worldSelection == null){
			ZaltevikUtil.showLog("You have to call ZaltevikAccountDataManager.instance.setMenuWorldSelection in MenuWorld defineScreen", 1);
			return;
		}
        StartCoroutine(getProfile());
	}
	
	private IEnumerator getProfile() {
		// Without an account nothing is requested and the level menu shows NO_ACCOUNT.
		if (!ZaltevikWrapper.getInstance().isAccountCreated()) {
			levelSelection.setStatusTextAndTexture(STATUS.NO_ACCOUNT);
			yield return null;
		} else {
			levelSelection.setStatusTextAndTexture(STATUS.LOADING);
			
			WWW www = new WWW("http://profile-api.example/heavenhell/profile?udid=" + ZaltevikWrapper.getInstance().getDeviceUDID());
			
			yield return www;
			
			if (www.error == null) {
				JSONObject json = new JSONObject(www.text);
				// Only a body whose code field is 200 is merged. A 401 code maps to NO_ACCOUNT,
				// and any other body or code maps to ERROR.
				if (json.HasField("code") && json.GetField("code").n == 200){
					if (json.GetField("world1") != null) {
						// Each worldN field is a comma-separated list of star counts in which
						// entry i is level i + 1, so "3,0,2" updates levels 1 to 3. Only world1 to
						// world4 are read.
						string[] world = json.GetField("world1").str.Split(new char[] {','});
						for (int i = 0; i < world.Length; i++) {
							updateData(1, i + 1, System.Convert.ToInt16(world[i]));
						}
						// The max level is computed after the loop has stored the per-level
						// counts.
						PlayerPrefs.SetInt("WORLD1MAX_LEVEL", getMaxLevelFromWorld(1, world));
					}

					if (json.GetField("world2") != null) {
						string[] world = json.GetField("world2").str.Split(new char[] {','});
						for (int i = 0; i < world.Length; i++) {
							updateData(2, i + 1, System.Convert.ToInt16(world[i]));
						}
						PlayerPrefs.SetInt("WORLD2MAX_LEVEL", getMaxLevelFromWorld(2, world));
					}

					if (json.GetField("world3") != null) {
						string[] world = json.GetField("world3").str.Split(new char[] {','});
						for (int i = 0; i < world.Length; i++) {
							updateData(3, i + 1, System.Convert.ToInt16(world[i]));
						}
						PlayerPrefs.SetInt("WORLD3MAX_LEVEL", getMaxLevelFromWorld(3, world));
					}

					if (json.GetField("world4") != null) {
						string[] world = json.GetField("world4").str.Split(new char[] {','});
						for (int i = 0; i < world.Length; i++) {
							updateData(4, i + 1, System.Convert.ToInt16(world[i]));
						}
						PlayerPrefs.SetInt("WORLD4MAX_LEVEL", getMaxLevelFromWorld(4, world));
					}
					
					// Unlocks from the star total are recomputed after all worlds are merged, so
					// the merged total counts.
					updateMaxWorldFromGameNbStar();
					yield return new WaitForSeconds(1);
			
					// After a one-second wait the world menu is refreshed, and the level menu only
					// if it is the screen currently shown.
					if (dataUpdated) {
						worldSelection.updateWorldSelectionScreen();
						if (levelSelection == ZaltevikGUIMenu.instance.getCurrentScreen()) {
							levelSelection.updateLevelSelectionScreen();
						}
					}
					
					levelSelection.setStatusTextAndTexture(STATUS.DONE);
				} else {
					ZaltevikUtil.showLog("ZaltevikAccountDataManager error:" + www.text, 2);
					if (json.HasField("code") && json.GetField("code").n == 401) {
						levelSelection.setStatusTextAndTexture(STATUS.NO_ACCOUNT);
					} else {
						levelSelection.setStatusTextAndTexture(STATUS.ERROR);
					}
					yield return null;
				}
			} else {
				ZaltevikUtil.showLog("ERROR: " + www.error, 2);
				levelSelection.setStatusTextAndTexture(STATUS.ERROR);
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Returns the larger of the stored max level and the 1-based position of the last level with
	/// stars; "2,0,3,0" gives 3. Any progress in world N raises MAX_WORLD to at least N - 1, that
	/// world's 0-based index. A remote max above the stored one sets dataUpdated.
	/// </summary>
	private int getMaxLevelFromWorld(int _worldNumber, string[] _world){
		int max = 0;
		
		for (int i = 0; i < _world.Length; i++) {
			if (System.Convert.ToInt16(_world[i]) > 0) {
				max = i+1;
			}
		}
		if (PlayerPrefs.GetInt("WORLD" + _worldNumber + "MAX_LEVEL", 0) < max) {
			dataUpdated = true;
		}
		max = Mathf.Max(PlayerPrefs.GetInt("WORLD" + _worldNumber + "MAX_LEVEL", 0), max);
		if (max != 0 && PlayerPrefs.GetInt("MAX_WORLD", 0) < _worldNumber - 1) {
			PlayerPrefs.SetInt("MAX_WORLD", _worldNumber - 1);
		}
		
		return max;
	}
	
	/// <summary>
	/// Merges one level. GetInt without a default gives 0 for a missing key, and 99 counts as 0 on
	/// both sides.
	/// </summary>
	private void updateData(int world, int level, int val) {
		int currentVal = PlayerPrefs.GetInt("WORLD" + world + "LEVEL" + level + "_NB_STAR");
		val = (val == 99) ? 0 : val;
		currentVal = (currentVal == 99) ? 0 : currentVal;
		// A higher remote count is stored and its difference added to the world and game totals;
		// for local 1 and remote 3, both totals grow by 2.
		if (currentVal < val) {
			int diff = val - currentVal;
			PlayerPrefs.SetInt("WORLD" + world + "_NB_STAR", PlayerPrefs.GetInt("WORLD" + world + "_NB_STAR", 0) + diff);
			PlayerPrefs.SetInt("GAME_NB_STAR", PlayerPrefs.GetInt("GAME_NB_STAR", 0) + diff);
			PlayerPrefs.SetInt("WORLD" + world + "LEVEL" + level + "_NB_STAR", val);
			dataUpdated = true;
		} else if (currentVal > val) {
			StartUpdateProfile(world, level, PlayerPrefs.GetInt("WORLD" + world + "LEVEL" + level + "_NB_STAR"));
		}
	}
	
	/// <summary>
	/// Records a finished level. Only a count above the stored one is sent, stored and added to the
	/// world and game totals by its difference, so replaying with fewer stars changes nothing.
	/// </summary>
	public void updateNbStarForLevel(int _currentWorld, int _currentLevel, int _nbStarTaken){
		if (PlayerPrefs.GetInt("WORLD" + _currentWorld + "LEVEL" + _currentLevel + "_NB_STAR") < _nbStarTaken){
			instance.StartUpdateProfile(_currentWorld, _currentLevel, _nbStarTaken);
			
			int diff = _nbStarTaken - PlayerPrefs.GetInt("WORLD" + _currentWorld + "LEVEL" + _currentLevel + "_NB_STAR");
			PlayerPrefs.SetInt("WORLD" + _currentWorld + "_NB_STAR", PlayerPrefs.GetInt("WORLD" + _currentWorld + "_NB_STAR", 0) + diff);
			PlayerPrefs.SetInt("GAME_NB_STAR", PlayerPrefs.GetInt("GAME_NB_STAR", 0) + diff);
			PlayerPrefs.SetInt("WORLD" + _currentWorld + "LEVEL" + _currentLevel + "_NB_STAR", _nbStarTaken);
		}
		// A zero-star result is still reported when the stored count is also 0.
		if (_nbStarTaken == 0 && PlayerPrefs.GetInt("WORLD" + _currentWorld + "LEVEL" + _currentLevel + "_NB_STAR") == 0) {
			instance.StartUpdateProfile(_currentWorld, _currentLevel, _nbStarTaken);
		}
	}
	
	/// <summary>
	/// Only raises the stored max level; it never lowers it.
	/// </summary>
	public void updateMaxLevel(int _currentWorld, int _currentLevel){
		if (PlayerPrefs.GetInt("WORLD" + _currentWorld + "MAX_LEVEL", 0) < _currentLevel){
			PlayerPrefs.SetInt("WORLD" + _currentWorld + "MAX_LEVEL", _currentLevel);
		}
	}
	
	/// <summary>
	/// Finishing the last level of 1-based world N raises MAX_WORLD to N, the 0-based index of the
	/// next world, and sets the game state to WON_WORLD.
	/// </summary>
	public void updateMaxWorldAfterWorldWon(int _currentWorld, int _currentLevel){
		if (_currentLevel == ZaltevikGameManager.NB_LEVEL_PER_WORLD){
			if (PlayerPrefs.GetInt("MAX_WORLD", 0) < _currentWorld){
				PlayerPrefs.SetInt("MAX_WORLD", _currentWorld);
			}
			ZaltevikGameManager.gameState = ZaltevikGameManager.GAME_STATE.WON_WORLD;
		}
	}
	
	/// <summary>
	/// NB_STAR_TO_UNLOCK holds the next threshold, starting at NB_STAR_TO_UNLOCK_WORLD. Each time
	/// the game total reaches it, MAX_WORLD is raised to threshold / step and the threshold moves
	/// up one step. With a step of 30 and 65 stars, MAX_WORLD becomes 1, then 2, and the threshold
	/// ends at 90.
	/// </summary>
	public void updateMaxWorldFromGameNbStar(){
		while (PlayerPrefs.GetInt("GAME_NB_STAR", 0) >= PlayerPrefs.GetInt("NB_STAR_TO_UNLOCK", ZaltevikGameManager.NB_STAR_TO_UNLOCK_WORLD)){
			if (PlayerPrefs.GetInt("MAX_WORLD", 0) < (PlayerPrefs.GetInt("NB_STAR_TO_UNLOCK", ZaltevikGameManager.NB_STAR_TO_UNLOCK_WORLD) / ZaltevikGameManager.NB_STAR_TO_UNLOCK_WORLD)){
				PlayerPrefs.SetInt("MAX_WORLD", PlayerPrefs.GetInt("NB_STAR_TO_UNLOCK", ZaltevikGameManager.NB_STAR_TO_UNLOCK_WORLD) / ZaltevikGameManager.NB_STAR_TO_UNLOCK_WORLD);
			}
			PlayerPrefs.SetInt("NB_STAR_TO_UNLOCK", PlayerPrefs.GetInt("NB_STAR_TO_UNLOCK", ZaltevikGameManager.NB_STAR_TO_UNLOCK_WORLD) + ZaltevikGameManager.NB_STAR_TO_UNLOCK_WORLD);
		}
	}
}

using UnityEngine;
using System;
using System.Collections;

//
// Class Name: ZaltevikGameManager.
// Description: This class controls the logic of the game. It is responsible of load worlds and levels.
//


public class ZaltevikGameManager : MonoBehaviour {

    private static ZaltevikGameManager g_Instance = null;
    public static int NB_WORLD  = 6;
    public static int NB_LEVEL_PER_WORLD = 20;
    /// <summary>
    /// Three quarters of a world's levels at three stars each; with 20 levels per world this is (20
    /// * 3 / 4) * 3 = 15 * 3 = 45 stars. Integer division happens before the final multiply.
    /// </summary>
    public static int NB_STAR_TO_UNLOCK_WORLD = (NB_LEVEL_PER_WORLD * 3 / 4) * 3;
    public static int NB_STAR_TAKEN = 0;
	
	
    //
    // Static Properties.
    //
    public static int CURRENT_LEVEL = 0;
    public static int CURRENT_WORLD = 0;
    
    public static ZaltevikGameManager instance
    {
        get
        {
            if (g_Instance == null)
            {
                // The result is cached in a static field. It stays cached until the object is
                // destroyed, when the Unity null check lets it be looked up again.
                g_Instance = FindObjectOfType(typeof (ZaltevikGameManager)) as ZaltevikGameManager;
                if (g_Instance == null)
                    ZaltevikUtil.showLog("Could not locate an ZaltevikGameManager object. You have to have exactly one GameManager in the scene.");
            }
            return g_Instance;
        }
    }
	
	
	//
	// Game Mode enum
	//
	public enum GAME_MODE
	{
		INIT = 0,
		RUNNING = 1,
		BEFORE_END = 2,
		FINISHED = 3
	}
	
	
	//
	// Game State enum
	//
	public enum GAME_STATE
	{
		NONE = 0,
		LOST = 1,
		WON = 2, 
		WON_WORLD = 3
	}
	
	
	//
	// Public Propreties
	//
	public static GAME_MODE gameMode;
	public static GAME_STATE gameState = GAME_STATE.NONE;  
	
	
	//
	// Private Propreties
	//
	private float mElapsedTime = 0.0f;
	
	
	
	
    //
	// Public Functions
	//	
	
    public virtual void gameAwake()
    {
    }
	
	public virtual void gameStart()
	{
	}

    public virtual void gameUpdate()
    {
    }


    //
	// Private Functions
	//
    #region MonoBehiavour Functions
	
	private float timeToWaitBeforePopup;
	public void setTimeToWaitBeforePopup(float _timeToWait) {
		timeToWaitBeforePopup = _timeToWait;
	}
	
	public bool useCustomAdManager;

    public void Awake()
    {
        // The mode goes back to INIT on every load. Win and lose calls do nothing until a subclass
        // or other code moves the mode to RUNNING.
        gameMode = GAME_MODE.INIT;
        gameAwake();
    }

    
    public IEnumerator Start()
    {
        gameState = GAME_STATE.NONE;
        // These are statics, so they outlive a replay or scene reload and must be cleared here.
        NB_STAR_TAKEN = 0;

        mElapsedTime = 0.0f;
		
		// Show or hide ads.
		if (!useCustomAdManager) {
            // Screens narrower than 1024 pixels hide the ad, and wider ones show it.
            if (Screen.width < 1024) {
				ZaltevikAdManager.instance.HideAd();
			}
			else {
				ZaltevikAdManager.instance.ShowAd();
			}
		}
		
        //Renable the pause manager
        ZaltevikPauseManager.instance.resetPauseManager();
		
		//TrackEvent For Start Level;
		// Track to the category [Event Type], the name [key], and the value [value].
		ZaltevikAnalyticsManager.instance.TrackEvent("HeavenHell", "L" + zaltevik.ZaltevikWrapper.getInstance().getDeviceUDID() + "Start", "L" + CURRENT_LEVEL + "StartW" + CURRENT_WORLD, 0);
		
		//Just wait 0.2 seconds.
		yield return ZaltevikUtil.WaitForSecRealtime(0.2f);
		
		// Play ambiance.
		if (CURRENT_WORLD <= 4){
			ZaltevikAudioManager.instance.PlaySound("ambiance_loop", ZaltevikAudioManager.SOUND_TYPE.LOOP);
		}
		else {
			ZaltevikAudioManager.instance.PlaySound("ambiance_loop_2", ZaltevikAudioManager.SOUND_TYPE.LOOP);
		}
		
        //Inits the object childs script
		gameStart();
    }

    //
    // Reloads the level and inits it again with the Awake and Start methods.
    //

    public void loadSceneAndInit()
    {
		// This reloads the current world and level in place, then re-runs Awake and Start by hand.
		// The coroutine must be restarted because Unity will not call Start again on this object.
		GetComponent<ZaltevikGameGUIManager>().refreshGameGUIManagerAfterLoading();
        
        ZaltevikUIManager.instance.loadLevel(CURRENT_WORLD, CURRENT_LEVEL);
        this.Awake();
        StartCoroutine(Start());
    }

    //
	// WIN/LOST FUNCTIONS
	//
    public virtual void finishGameAndWin()
    {
		// Only the first win or loss while running counts. Later calls in BEFORE_END or FINISHED
		// are ignored, so a level cannot flip from won to lost.
		if (gameMode == GAME_MODE.RUNNING) {
			gameState = GAME_STATE.WON;
			gameMode = GAME_MODE.BEFORE_END;
		}
    }

    public void finishGameAndLose()
    {
		if (gameMode == GAME_MODE.RUNNING) {
			gameState = GAME_STATE.LOST;
			gameMode = GAME_MODE.BEFORE_END;
		}
    }

    //
	// Update functions
	// 
    private void Update()
    {
		// Pause input event
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// When already paused or finished, the back key opens the exit popup rather than
			// toggling pause.
			if (ZaltevikPauseManager.isPaused || gameMode == GAME_MODE.FINISHED) {
				zaltevik.ZaltevikWrapper.getInstance().launchExitPopUp();
			}
			else {
				// On mobile, we can use the back key to trigger the pause button press.
				GetComponent<ZaltevikGameGUIManager>().onPauseButtonPressed(null);
			}
        }
						
		switch (gameMode) 
		{
			case GAME_MODE.RUNNING:
			        gameUpdate();
				mElapsedTime += Time.deltaTime;
			
	                break;
			// BEFORE_END lasts exactly one frame. It schedules the popup, disables pausing, sets
			// the share messages, then moves to FINISHED so this block never runs twice.
			case GAME_MODE.BEFORE_END:
			        gameUpdate();
			
				//We wait until the level is over to being able to press the Pause Key.
                GetComponent<ZaltevikGameGUIManager>().StartShowPopup(timeToWaitBeforePopup); 
                ZaltevikPauseManager.instance.enabled = false;
			
			        ZaltevikConstants.MESSAGE_LOST = "Damn! I've lost at World " + CURRENT_WORLD + " Level " + CURRENT_LEVEL ;
				ZaltevikConstants.MESSAGE_WIN = "Yes! I've won at World " + CURRENT_WORLD + " Level " + CURRENT_LEVEL;
			
				gameMode = GAME_MODE.FINISHED;
			
			        break;
			
			case GAME_MODE.FINISHED:
			        gameUpdate();
				// The timer is reset every frame while finished.
				mElapsedTime = 0.0f;
			
    			break;
        }
	}
    #endregion

    //
    // Handle All Rigidsbodies and set to isKinematic
    //
    public void setAllObjectsToKinematic()
    {
        UnityEngine.Object[] arrayObjects = FindSceneObjectsOfType(typeof(GameObject));
        
        foreach (object objGame in arrayObjects)
        {
            GameObject game = (GameObject)objGame;
            
            if (game.rigidbody)
                game.rigidbody.isKinematic = true;
        }
    }

    public void skipCurrentLevel()
    {
        ZaltevikAnalyticsManager.instance.TrackEvent("HeavenHell", "LEndSkip", "L" + CURRENT_LEVEL + "EndSkipW" + CURRENT_WORLD, 0);
        
        // Skipping records zero stars but still advances progress as if the level were passed.
        ZaltevikAccountDataManager.instance.updateNbStarForLevel(CURRENT_WORLD, CURRENT_LEVEL, 0);
        ZaltevikAccountDataManager.instance.updateMaxLevel(CURRENT_WORLD, CURRENT_LEVEL);
        ZaltevikAccountDataManager.instance.updateMaxWorldAfterWorldWon(CURRENT_WORLD, CURRENT_LEVEL);
        
        goToNextLevel();
    }
    
    public void goToHomeScreen()
    {
		// Destroy all sounds.
		ZaltevikAudioManager.instance.DestroyAllSounds();
		
        // This makes the main menu open straight onto the level screen.
        ZaltevikMenuLevel.jumpToLevel = true;
        ZaltevikUIManager.instance.startLoadScene("MainMenu");
    }

    public void replayLevel()
    {
        ZaltevikAnalyticsManager.instance.TrackEvent("HeavenHell", "LEndReplay", "L" + CURRENT_LEVEL + "EndReplayW" + CURRENT_WORLD, 0);
        
        loadSceneAndInit();
    }

    public void goToNextLevel()
    {
		// After a whole world is won, play returns to the world menu. Otherwise the level index
		// increases and the scene reloads.
		if (gameState == GAME_STATE.WON_WORLD) {
            ZaltevikMenuWorld.jumpToWorld = true;
			ZaltevikUIManager.instance.startLoadScene("MainMenu");
		}
		else {
	        // Nothing here checks NB_LEVEL_PER_WORLD. The world-won state must be set by other
	        // code before the last level goes past range.
	        CURRENT_LEVEL++;
	        loadSceneAndInit();
		}
    }
    
    //
    // PAUSE EVENTS
    //
    
    public virtual void onGamePaused()
    {
        
    }
    
    public virtual void onGameUnPaused()
    {
    }

}

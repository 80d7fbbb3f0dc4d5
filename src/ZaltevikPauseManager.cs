/*
 * Freezes and resumes the game by setting Time.timeScale to zero and back, showing the banner ad
 * and pausing all audio while paused. The static isPaused flag is shared with the audio manager,
 * which leaves music muted while it is set. UnPauseGame restores the scale saved by the latest
 * PauseGame, so the two must be called in that order.
 */
using UnityEngine;
using zaltevik;

public class ZaltevikPauseManager : MonoBehaviour {

	private static ZaltevikPauseManager p_Instance = null;
	public static ZaltevikPauseManager instance {
		get {
			if (p_Instance == null) {
				p_Instance = FindObjectOfType(typeof(ZaltevikPauseManager)) as ZaltevikPauseManager;
				
				if (p_Instance == null) {
					ZaltevikUtil.showLog("Could not locate an ZaltevikPauseManager object. Creating one...");
					
					//Create an object in the scene to track p_Instance
					GameObject obj = GameObject.Find("UIManager");
					if(obj == null){
						obj = new GameObject("ZaltevikPauseManager");
					}
					p_Instance = obj.AddComponent(typeof(ZaltevikPauseManager)) as ZaltevikPauseManager;
				}
			}
			
			return p_Instance;
		}
	}

	public static bool isPaused = false;

	private float savedTimeScale;
	private bool hasBeenInitialized = false;
	
	public void Awake(){
		// Captures the starting time scale so resetPauseManager can restore it.
		savedTimeScale = Time.timeScale;
		hasBeenInitialized = true;
	}
	
	public void resetPauseManager(){
		// Covers a reset call made before Awake has run.
		if (!hasBeenInitialized) {
			savedTimeScale = Time.timeScale;
			hasBeenInitialized = true;
		}
		
		Time.timeScale = savedTimeScale;
		isPaused = false;
		enabled = true;
	}
	
	void OnApplicationPause(){
		// Goes through the GUI pause handler, only when not already paused and a GUI manager
		// component exists.
		if(!isPaused && ZaltevikGameManager.instance != null && ZaltevikGameManager.instance.GetComponent<ZaltevikGameGUIManager> ()){
			ZaltevikGameManager.instance.GetComponent<ZaltevikGameGUIManager> ().onPauseButtonPressed(null);
		}
	}

	public void PauseGame(){
		savedTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		isPaused = true;
		ZaltevikAdManager.instance.ShowAd();
		ZaltevikAudioManager.instance.PauseAllSounds();
	}

	public void UnPauseGame(){
		Time.timeScale = savedTimeScale;
		isPaused = false;
		if(ZaltevikGameManager.instance != null){
			if(!ZaltevikGameManager.instance.useCustomAdManager){
				// With the built-in ad manager, the banner stays visible after unpausing on
				// screens 1024 or more pixels wide.
				if(Screen.width<1024){
					ZaltevikAdManager.instance.HideAd();
				}
			}else{
				((GameManager)ZaltevikGameManager.instance).customDisplayAd();
			}
		}
		ZaltevikAudioManager.instance.UnPauseAllSounds();
	}
}

/*
 * Runs this game's level hooks on top of the shared game manager. gameStart finds the Demons,
 * Angels and OuterCore objects by name, runs the camera's AnimateCamScript by hand and decides
 * whether to show the banner ad. In BEFORE_END mode, gameUpdate turns off each character's
 * ChangingForm and plays the angels' win animation when the game is won. UseBottomFireParticles
 * turns the OuterCore emitter on or off.
 */
using UnityEngine;
using zaltevik;

public class GameManager : MyZaltevikGameManager
{
	public GameObject goDemons;
	public GameObject goAngels;
	GameObject particleOuterCore;
	
	public override void gameAwake()
	{	
		
	}//Awake
	
	//===================================================================================
	// Start is called once
	public override void gameStart() 
	{
		// Any inspector value is replaced here. The scene needs objects named Demons and Angels,
		// because gameUpdate uses them without a null check.
		goDemons = GameObject.Find("Demons");
		goAngels = GameObject.Find ("Angels");
		particleOuterCore = GameObject.Find ("OuterCore");
		// Awake and Start are called directly, then startAnimateCam is started by name, in that
		// order.
		Camera.mainCamera.GetComponent<AnimateCamScript>().Awake();
		Camera.mainCamera.GetComponent<AnimateCamScript>().Start();
		Camera.mainCamera.GetComponent<AnimateCamScript>().StartCoroutine("startAnimateCam");

		// The flag is set before customDisplayAd chooses between HideAd and ShowAd.
		useCustomAdManager = true;
		customDisplayAd();
	} //GameStart
	
	public void customDisplayAd()
	{
		var hideAd = false;
		// Ads are hidden only on screens narrower than 1024 px, and only on the listed levels of
		// worlds 1 to 6. Width 960 at world 2 level 10 hides the ad; width 1024, or world 2 level
		// 4, shows it.
		if(Screen.width < 1024){
			if(ZaltevikGameManager.CURRENT_WORLD == 1){
				if(ZaltevikGameManager.CURRENT_LEVEL == 1 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 4 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 5){
					hideAd = true;
				}
			}else if(ZaltevikGameManager.CURRENT_WORLD == 2){
				if(ZaltevikGameManager.CURRENT_LEVEL == 3 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 10 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 11 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 12 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 14 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 15 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 16 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 17){
					hideAd = true;
				}
			}else if(ZaltevikGameManager.CURRENT_WORLD == 3){
				if(ZaltevikGameManager.CURRENT_LEVEL == 6 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 14 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 18){
					hideAd = true;
				}
			}else if(ZaltevikGameManager.CURRENT_WORLD == 4){
				if(ZaltevikGameManager.CURRENT_LEVEL == 5 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 6 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 9 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 10 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 13 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 17 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 19 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 20){
					hideAd = true;
				}
			}else if(ZaltevikGameManager.CURRENT_WORLD == 5){
				if(ZaltevikGameManager.CURRENT_LEVEL == 2 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 5 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 6 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 8 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 12 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 14 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 20){
					hideAd = true;
				}
			}else if(ZaltevikGameManager.CURRENT_WORLD == 6){
				if(ZaltevikGameManager.CURRENT_LEVEL == 6 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 8 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 11 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 15 ||
				   ZaltevikGameManager.CURRENT_LEVEL == 19){
					hideAd = true;
				}
			}
		}
		
		if(hideAd){
			ZaltevikAdManager.instance.HideAd();
		}else{
			ZaltevikAdManager.instance.ShowAd();
		}
	}
	
	//===================================================================================
	// Update is called once per frame
	public override void gameUpdate() 
	{
		switch(gameMode) 
		{
			case ZaltevikGameManager.GAME_MODE.BEFORE_END:
			// This runs on every frame spent in BEFORE_END and sets a 2 s wait before the popup.
			setTimeToWaitBeforePopup(2.0f);
				
				if(goAngels.transform.GetChildCount() > 0) // si il ya des anges
				{
					// Every child under Angels needs a ChangingForm, because it is disabled
					// without a check. The win animation runs only in the WON state, and only for
					// children that have an AnimateAngelScript.
					for( int i = 0; i < goAngels.transform.GetChildCount() ; i++)
					{
						if(  ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.WON 
						  && goAngels.transform.GetChild(i).GetComponent<AnimateAngelScript>())
						{
							goAngels.transform.GetChild(i).GetComponent<AnimateAngelScript>().launchAngelWinAnimation();
						}
						goAngels.transform.GetChild(i).GetComponent<ChangingForm>().enabled = false;
					}
				}
				
				if(goDemons.transform.GetChildCount() > 0){ //si il ya des demons
					for( int i = 0; i < goDemons.transform.GetChildCount() ; i++)
					{
						// Demon children without a ChangingForm are skipped.
						if(goDemons.transform.GetChild(i).GetComponent<ChangingForm>()){
							goDemons.transform.GetChild(i).GetComponent<ChangingForm>().enabled = false;
						}
					}
				}
				break;
		}
	} //gameUpdate
	
	public void UseBottomFireParticles(bool _launch)
	{
		// This does nothing until gameStart has found OuterCore, or when the scene has none.
		if(particleOuterCore != null)
		{
			particleOuterCore.GetComponent<ParticleEmitter>().emit = _launch;
		}
	}

}

/*
 * Runs the level-intro camera pan. Awake turns off SmoothFollow, and Start places the camera at x
 * 0, y 0. startAnimateCam pans down, pauses, pans to the follow target and then hands control back
 * to SmoothFollow. Whether or not a target exists, it ends by restoring the bottom fire particles
 * and setting the game mode to RUNNING.
 */
using UnityEngine;
using System.Collections;

public class AnimateCamScript : MonoBehaviour {

	
	private GameObject mTargetGameObject;
	
	public void Awake()
	{
		StopCoroutine("startAnimateCam");
		StopAllCoroutines();
		
		Camera.mainCamera.GetComponent<SmoothFollow>().enabled = false;
	}	
	
	public void Start(){
		Camera.mainCamera.transform.position = new Vector3(0f, 0f, Camera.mainCamera.transform.position.z);
	}
	
	public IEnumerator startAnimateCam(){
	
		
		
		ZaltevikGameManager.instance.GetComponent<GameManager>().UseBottomFireParticles(false);
		
		yield return new WaitForSeconds(0.5f);
		
		// By default the camera drops 11 units over one second. World 4 levels 14, 17 and 20 use
		// 7, 9 and 22 instead, and level 20 also takes two seconds.
		float camCenterFactor = -11f;
		float cameraMovementDuration = 1.0f;
		if(Camera.mainCamera.GetComponent<SmoothFollow>() && Camera.mainCamera.GetComponent<SmoothFollow>().mTarget != null)
		{
			Camera.mainCamera.GetComponent<SmoothFollow>().enabled = false;
			
			// The target is read from the SmoothFollow on this object, so this object must carry
			// one.
			mTargetGameObject = GetComponent<SmoothFollow>().mTarget;
			
			if(ZaltevikGameManager.CURRENT_WORLD == 4){
				if(ZaltevikGameManager.CURRENT_LEVEL == 14){
					camCenterFactor = -7;
				}
				else if(ZaltevikGameManager.CURRENT_LEVEL == 17){
					camCenterFactor = -9;
				}
				else if(ZaltevikGameManager.CURRENT_LEVEL == 20){
					camCenterFactor = -22;
					cameraMovementDuration *= 2;
					
				}
			}
			
			// DEPLACEMENT Camera
			yield return StartCoroutine(MoveCamToCenter(cameraMovementDuration,
									Camera.mainCamera.transform.position,
									Camera.mainCamera.transform.position + new Vector3(0f, camCenterFactor, 0f)));
			
			yield return new WaitForSeconds(0.5f);
			
			yield return StartCoroutine(MoveCamToCenter(cameraMovementDuration,
									Camera.mainCamera.transform.position,
									new Vector3(mTargetGameObject.transform.position.x, mTargetGameObject.transform.position.y, Camera.mainCamera.transform.position.z)));
			
			Camera.mainCamera.GetComponent<SmoothFollow>().enabled = true;
		}
		
		ZaltevikGameManager.instance.GetComponent<GameManager>().UseBottomFireParticles(true);
		ZaltevikGameManager.gameMode = ZaltevikGameManager.GAME_MODE.RUNNING;
	}
	
	/// <summary>
	/// Moves the camera to the interpolated point once per frame until the interpolator reports
	/// that the duration has passed.
	/// </summary>
	public IEnumerator MoveCamToCenter(float _Duration, Vector3 _CurrentCenter, Vector3 _TargetCenter){
		
		zaltevik.Interpolator interpo = new zaltevik.LinearInterpolator(_Duration, _CurrentCenter, _TargetCenter, null);
		
		while(!interpo.isFinished()){
			Camera.mainCamera.transform.position = interpo.getValueAsVector3();
			yield return 0;
		}
	}
}

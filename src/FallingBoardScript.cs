/*
 * Makes a board fall away when the player taps or clicks it during a running game. Update raycasts
 * from the pointer, and a hit starts hidePlanche, which turns off fire collision on the child
 * effects, drops the board under gravity, fades it out and destroys it.
 */
using UnityEngine;
using System.Collections;

public class FallingBoardScript : MonoBehaviour 
{
	public bool isFalling = false;
	void Update() 
	{
		if(ZaltevikGameManager.gameMode != ZaltevikGameManager.GAME_MODE.RUNNING)
			return;
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			// On mobile any active touch passes, with no check of its phase.
			if(Input.touchCount == 0)
				return;
		}
		else {
			if(!Input.GetMouseButtonDown(0))
				return;
		}
		RaycastHit hit = new RaycastHit();
		if(!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit,100.0f))
			return;
		if(hit.transform.gameObject != this.gameObject)
			return;	
		StartCoroutine(hidePlanche());
	}

	public IEnumerator hidePlanche()
	{
		// Disabling this component stops Update, so later taps cannot start the fall again; the
		// coroutine already running is not stopped by this.
		GetComponent<FallingBoardScript>().enabled = false;
		isFalling = true;
		disableFireFallingEffect();
		yield return new WaitForSeconds(0.18f);
		this.gameObject.collider.isTrigger = true;
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
		
		// Alpha fades linearly from 1 to 0 over 0.8 seconds, one step per frame.
		zaltevik.Interpolator interpo = new zaltevik.LinearInterpolator(0.8f,1.0f, 0.0f, null);
		while(!interpo.isFinished())
		{
			Color iColor = this.gameObject.renderer.material.color;
			iColor.a = interpo.getValueAsFloat();
			this.gameObject.transform.renderer.material.color = iColor;
			yield return 0;
		}
		Destroy(this.gameObject, 5);
	}

	public void disableFireFallingEffect()
	{
		// Each child is expected to have at least three children, since GetChild throws on a
		// missing index.
		for(int iFireCont = 0; iFireCont < this.transform.childCount; iFireCont++)
		{
			if(this.transform.GetChild(iFireCont).GetChild(0).gameObject.GetComponent<ParticuleScript>())
			{
				this.transform.GetChild(iFireCont).GetChild(0).gameObject.GetComponent<ParticuleScript>().shouldDetectCollision = false;
			}
			if(this.transform.GetChild(iFireCont).GetChild(1).gameObject.GetComponent<ParticuleScript>())
			{
				this.transform.GetChild(iFireCont).GetChild(1).gameObject.GetComponent<ParticuleScript>().shouldDetectCollision = false;
			}
			if(this.transform.GetChild(iFireCont).GetChild(2).gameObject.GetComponent<ParticuleScript>())
			{
				this.transform.GetChild(iFireCont).GetChild(2).gameObject.GetComponent<ParticuleScript>().shouldDetectCollision = false;
			}
		}
	}

}

/*
 * Ends a running game as a loss, playing the angel's electrified animation, while an angel stays
 * inside this trigger.
 */
using UnityEngine;

public class ElectricityBehaviorScript : MonoBehaviour {

	void OnTriggerStay(Collider other)
	{
		if(ZaltevikGameManager.gameMode != ZaltevikGameManager.GAME_MODE.RUNNING)
					return;
		if(other.CompareTag("Angel")) {
			// It kills when the parent has no AnimationHiddenScript, or when this component is
			// enabled and the parent's script is set to hide but is not currently hidden.
			if(!this.transform.parent.GetComponent<AnimationHiddenScript>() || (this.transform.parent.GetComponent<AnimationHiddenScript>() && (enabled && this.transform.parent.GetComponent<AnimationHiddenScript>().isToHide && !(this.transform.parent.GetComponent<AnimationHiddenScript>().isHided())))) 
			{			
				if(ZaltevikGameManager.gameMode == ZaltevikGameManager.GAME_MODE.RUNNING)
				{
					other.GetComponent<AnimateAngelScript>().launchAnimationElectrifiedAngel();
					ZaltevikGameManager.instance.finishGameAndLose();
				}
			}
		}
	}
}

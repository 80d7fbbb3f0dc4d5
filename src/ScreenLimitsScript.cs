/*
 * Trigger at the screen edges. An angel entering during a running game is stopped, given its lost
 * animation with mForce, and the game is lost; a demon entering is stopped and pushed with mForce
 * instead, without ending the game.
 */
using UnityEngine;

public class ScreenLimitsScript : MonoBehaviour {
	public Vector3 mForce;

	void OnTriggerEnter(Collider other){
		if(ZaltevikGameManager.gameMode != ZaltevikGameManager.GAME_MODE.RUNNING)return;
		// The angel branch requires a SpriteAnimateAngel component, while the demon branch checks
		// for its components first.
		if(other.gameObject.CompareTag("Angel")) {
			(other.gameObject.GetComponent("SpriteAnimateAngel") as SpriteAnimateAngel).StopCoroutine("SpriteAnimateAngelDefault");
			(other.gameObject.GetComponent("SpriteAnimateAngel") as SpriteAnimateAngel).StopCoroutine("SpriteAnimateAngelLaugh");
			if(other.gameObject.rigidbody)
				other.gameObject.rigidbody.velocity = Vector3.zero;
			if(other.GetComponent<AnimateAngelScript>())
				other.GetComponent<AnimateAngelScript>().launchAngelLostAnimation(mForce);

			ZaltevikGameManager.instance.finishGameAndLose();
			
		}
		
		if(other.gameObject.CompareTag("Demon")) {
			if(other.gameObject.GetComponent<SpriteAnimateDemon>())
				other.gameObject.GetComponent<SpriteAnimateDemon>().StopCoroutine("SpriteAnimateDemonDefault");
			if(other.gameObject.rigidbody)
				other.gameObject.rigidbody.velocity = Vector3.zero;
			if(other.GetComponent<AnimateDemonScript>())
				other.GetComponent<AnimateDemonScript>().LaunchAddDemonForce(mForce,true);
		}
	}
}

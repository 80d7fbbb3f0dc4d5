/*
 * Controls a board's fire particles. Update turns off each child emitter once the parent
 * FallingBoardScript reports that it is falling. A particle hit on an Angel while the game is
 * running burns the angel and loses the game.
 */
using UnityEngine;

public class ParticuleScript : MonoBehaviour {


	public bool shouldDetectCollision = true;

	// Update is called once per frame
	void Update () {
		if(!transform.parent)
		{
			return;	
		}
		if(!transform.parent.GetComponent<FallingBoardScript>())
		{
			return;	
		}
		if(!transform.parent.GetComponent<FallingBoardScript>().isFalling)
		{
			return;	
		}
				
		for( int i = 0; i < transform.childCount ; i++ )
		{
			// Every child needs a ParticleEmitter, and emission is switched off again on each
			// frame while the board falls.
			transform.GetChild(i).GetComponent<ParticleEmitter>().emit = false;
		}
	}

	void OnParticleCollision(GameObject other) {
		if(!shouldDetectCollision){
			return;
		}

	  // The hit object needs a collider. With shouldDetectCollision off, every hit is ignored.
	  if( other.collider.tag != "Angel" ) { 
	  		return; 
	  }
		
		if(ZaltevikGameManager.gameMode == ZaltevikGameManager.GAME_MODE.RUNNING)
		{
			other.GetComponent<AnimateAngelScript>().launchAnimationBurntAngel();
			ZaltevikGameManager.instance.finishGameAndLose();
		}
	}
	
	
}

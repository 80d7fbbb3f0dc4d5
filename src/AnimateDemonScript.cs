/*
 * Sends a demon flying when it is thrown and checks whether that clears the level. Start caches
 * the injured textures used here. LaunchAddDemonForce counts the throw toward the demon
 * achievement and can make every angel laugh.
 */
using UnityEngine;

public class AnimateDemonScript : MonoBehaviour {

	public Transform demonWings;
	
	Texture2D textureDemonCircleInjured;
	Texture2D textureDemonSquareInjured;
	
	// Use this for initialization
	void Start () {
		textureDemonCircleInjured = ZaltevikTextureManager.GetTexture("CharacterInjured/demon_circle_injured");
		textureDemonSquareInjured = ZaltevikTextureManager.GetTexture("CharacterInjured/demon_square_injured");
	}
	
	public void LaunchAddDemonForce(Vector3 _Force, bool _playAngelLaugh){
		// Achievement
		((AchievementThrowDemon)AchievementManager.instance.achievementDictionnary[AchievementThrowDemon.Key]).incrementCount();
		if(_playAngelLaugh){
			for(int i = 0; i < ZaltevikGameManager.instance.GetComponent<GameManager>().goAngels.transform.childCount; i++){
				Transform tChild = ZaltevikGameManager.instance.GetComponent<GameManager>().goAngels.transform.GetChild(i);
				tChild.GetComponent<SpriteAnimateAngel>().StartCoroutine("SpriteAnimateAngelLaugh");
			}
		}
		
		// Layer 0 marks this demon as thrown. The win check below treats every child of goDemons
		// on layer 0 as done, this one included.
		gameObject.layer = 0;
		
		if(GetComponent<ChangingForm>()){
			this.demonWings.renderer.enabled = false;
			if(!GetComponent<ChangingForm>().isBox)
			{
				renderer.material.mainTexture = this.textureDemonCircleInjured;
			}
			else
			{
				renderer.material.mainTexture = this.textureDemonSquareInjured;
			}
		}
		else{
			// A demon without ChangingForm stops its fixed animation and always takes the square
			// injured texture.
			GetComponent<SpriteAnimateDemonFixed>().StopCoroutine("AnimateFixedDemon");
			renderer.material.mainTexture = this.textureDemonSquareInjured;
		}
		
		// Clearing velocity first makes the flight depend only on _Force, not on earlier motion.
		rigidbody.velocity =  Vector3.zero;
		rigidbody.AddForce(_Force);
		
		Destroy(GetComponent<BoxCollider>());
		Destroy(GetComponent<SphereCollider>());
		
		// A thrown demon stays a child of goDemons on layer 0 until this delayed destroy runs.
		Destroy(gameObject, 7f);
		
		
		if(ZaltevikGameManager.gameMode == ZaltevikGameManager.GAME_MODE.RUNNING){
			bool demonFinished = true;
			
			for(int i = 0; i < ZaltevikGameManager.instance.GetComponent<GameManager>().goDemons.transform.childCount; i++){
				Transform tChild = ZaltevikGameManager.instance.GetComponent<GameManager>().goDemons.transform.GetChild(i);
				
				if(tChild.gameObject.layer != 0)
					demonFinished = false;
			}
			
			if(demonFinished){
				ZaltevikGameManager.instance.finishGameAndWin();
			}
		}
	}

}

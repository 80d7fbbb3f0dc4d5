/*
 * Animates a demon with a single ten-frame set, played forward then backward, and repeats until
 * the game mode becomes BEFORE_END.
 */
using UnityEngine;
using System.Collections;

public class SpriteAnimateDemonFixed : MonoBehaviour
{
	
	private Texture2D[] textureDemonFixedAnimationArray;		// The animation of the fixed demon.
		
	// Use this for initialization
	void Start ()
	{
		textureDemonFixedAnimationArray = new Texture2D[10];
		for (int i=0; i<textureDemonFixedAnimationArray.Length; i++)
		{
			textureDemonFixedAnimationArray[i] = ZaltevikTextureManager.GetTexture("Animations/demon_fixed_animation/demon_fixed_animation_" + (i+1));
		}
		StartCoroutine("AnimateFixedDemon");
	}
	
	public IEnumerator AnimateFixedDemon()
	{
		// Each cycle takes a 0.4 to 1 second pause plus 20 frames at 0.1 seconds each, so about
		// 2.4 to 3 seconds in all.
		yield return new WaitForSeconds(Random.Range(0.4f,1f));
		for (int i=0; i<textureDemonFixedAnimationArray.Length; i++) // The same animation as the others.
		{
			transform.renderer.material.mainTexture = textureDemonFixedAnimationArray[i];
			yield return new WaitForSeconds(0.1f);
		}
		
		// Go the opposite direction.
		for (int i=textureDemonFixedAnimationArray.Length-1; i >= 0; i--)
		{
			transform.renderer.material.mainTexture = textureDemonFixedAnimationArray[i];
			yield return new WaitForSeconds(0.1f);
		}
		StartCoroutine("AnimateFixedDemon");
	}
	
	void Update()
	{
		// Checked every frame. Stopping by name also ends the restarted copy, and the last frame
		// shown stays on the sprite.
		if (ZaltevikGameManager.gameMode == ZaltevikGameManager.GAME_MODE.BEFORE_END)
		{
			StopCoroutine("AnimateFixedDemon");
		}
	}
}

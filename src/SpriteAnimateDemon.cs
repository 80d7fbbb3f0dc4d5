/*
 * Plays a looping idle flip-book on the demon sprite. Start loads ten circle frames and ten square
 * frames, then the coroutine plays them forward and back after a random pause. The shape is
 * checked through ChangingForm on each frame, so a shape change in mid-cycle switches frame sets
 * at once.
 */
using UnityEngine;
using System.Collections;

public class SpriteAnimateDemon : MonoBehaviour
{
	
	private Texture2D[] textureAnimationDemonCircleDefault;			// The animation of the circle demon.
	private Texture2D[] textureAnimationDemonSquareDefault;			// The animation of the square demon.
	
	// Use this for initialization
	void Start ()
	{
		textureAnimationDemonCircleDefault = new Texture2D[10];
		textureAnimationDemonSquareDefault = new Texture2D[10];
		for (int i=0; i<textureAnimationDemonCircleDefault.Length; i++)
		{
			textureAnimationDemonCircleDefault[i] = ZaltevikTextureManager.GetTexture("Animations/demon_circle_animation/demon_circle_animation_" + (i+1));
			textureAnimationDemonSquareDefault[i] = ZaltevikTextureManager.GetTexture("Animations/demon_square_animation/demon_square_animation_" + (i+1));
		}
		StartCoroutine("SpriteAnimateDemonDefault");
	}
	
	public IEnumerator SpriteAnimateDemonDefault()
	{
		// A random pause of 0.4 to 1 second staggers the start of each cycle.
		yield return new WaitForSeconds(Random.Range(0.4f,1f));
		Texture originalTexture = transform.renderer.material.mainTexture;
		for (int i=0; i<textureAnimationDemonCircleDefault.Length; i++) // The same animation as the angel's.
		{
			if (GetComponent<ChangingForm>().isBox)
			{
				transform.renderer.material.mainTexture = textureAnimationDemonSquareDefault[i];
			} else
			{
				transform.renderer.material.mainTexture = textureAnimationDemonCircleDefault[i];
			}
			yield return new WaitForSeconds(0.1f);
		}
		
		// Go to the opposite direction.
		for (int i=textureAnimationDemonCircleDefault.Length-1; i >= 0; i--)
		{
			if (GetComponent<ChangingForm>().isBox)
			{
				transform.renderer.material.mainTexture = textureAnimationDemonSquareDefault[i];
			} else
			{
				transform.renderer.material.mainTexture = textureAnimationDemonCircleDefault[i];
			}
			yield return new WaitForSeconds(0.1f);
		}
		// Restores the texture shown before the cycle, then restarts by name so that StopCoroutine
		// with the same name can end the loop.
		transform.renderer.material.mainTexture = originalTexture;
		StartCoroutine("SpriteAnimateDemonDefault");
	}
}

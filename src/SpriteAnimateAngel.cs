using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the angel's sprite animations by swapping the renderer's main texture from coroutines;
/// most loops restart themselves, so they run until stopped by name.
/// </summary>
public class SpriteAnimateAngel : MonoBehaviour
{

	private Texture2D textureElectrifiedWhiteAngel;				// The warning texture of the electrified angel.
	private Texture2D textureElectrifiedBlackAngel;				// The warning texture of the electrified angel.
	private Texture2D textureBlackBgElectricity;				// The black electricity behind the angel.
	private Texture2D textureWhiteBgElectricity;				// The white electricity behind the angel.
	private Texture2D textureAngelWing1;						// The angel wings animation, part 1.
	private Texture2D textureAngelWing2;						// The angel wings animation, part 2.
	private Texture2D[] textureAnimationAngelCircleLaugh;		// The angel animation when laughing, in shape of a circle.
	private Texture2D[] textureAnimationAngelSquareLaugh;		// The angel animation when laughing, in shape of a square.
	private Texture2D[] textureAnimationAngelCircleDefault;		// The angel animation when moving, in shape of a circle.
	private Texture2D[] textureAnimationAngelSquareDefault;		// The angel animation when moving, in shape of a square.
	private Texture2D[] textureAnimationBurntSquareAngel;		// The animation of a square angel in fire.
	private Texture2D[] textureAnimationBurntCircleAngel;		// The animation of a circle angel in fire.
	private Texture2D[] textureAnimateAngelFire;				// The animation of the fire behind a burnt angel.

	// Use this for initialization
	void Start ()
	{
		// Cache all the used textures.
		textureElectrifiedWhiteAngel = ZaltevikTextureManager.GetTexture("ElectricityTextures/ElectrifiededWhiteAngel"); 
		textureElectrifiedBlackAngel = ZaltevikTextureManager.GetTexture("ElectricityTextures/ElectrifiededBlackAngel"); 
		textureBlackBgElectricity = ZaltevikTextureManager.GetTexture("ElectricityTextures/BlackBgElectricity"); 
		textureWhiteBgElectricity = ZaltevikTextureManager.GetTexture("ElectricityTextures/WhiteBgElectricity"); 
		textureAngelWing1 = ZaltevikTextureManager.GetTexture("Animations/angel_wings_animation/angel_wings_animation_1");
		textureAngelWing2 = ZaltevikTextureManager.GetTexture("Animations/angel_wings_animation/angel_wings_animation_2");	
		textureAnimationAngelCircleLaugh = new Texture2D[10];
		textureAnimationAngelSquareLaugh = new Texture2D[10];
		textureAnimationBurntCircleAngel = new Texture2D[3];
		textureAnimationBurntSquareAngel = new Texture2D[3];
		textureAnimateAngelFire = new Texture2D[5];
		// The laugh loop fills both shapes from one index, so the circle and square laugh arrays
		// must stay the same length.
		for (int i=0; i<textureAnimationAngelCircleLaugh.Length; i++)
		{
			textureAnimationAngelCircleLaugh[i] = ZaltevikTextureManager.GetTexture("Animations/angel_circle_laugh_animation/angel_circle_laugh_animation_" + (i+1));  
			textureAnimationAngelSquareLaugh[i] = ZaltevikTextureManager.GetTexture("Animations/angel_square_laugh_animation/angel_square_laugh_animation_" + (i+1));  
		}	
		for (int i=0; i<textureAnimationBurntCircleAngel.Length; i++)
		{
			// Frame names here use a zero-padded suffix ("_in_fire01"), unlike the laugh and
			// default frames, so more than nine frames would need a different name pattern.
			textureAnimationBurntCircleAngel[i] = ZaltevikTextureManager.GetTexture("Animations/BurntAngel/angel_circle_in_fire0" + (i+1)); 
			textureAnimationBurntSquareAngel[i] = ZaltevikTextureManager.GetTexture("Animations/BurntAngel/angel_square_in_fire0" + (i+1)); 
		}
		for (int i=0; i<textureAnimateAngelFire.Length; i++)
		{
			textureAnimateAngelFire[i] = ZaltevikTextureManager.GetTexture("Animations/FireAngel/fire_animated_0" + (i+1)); 
		}
		textureAnimationAngelCircleDefault = new Texture2D[10];
		textureAnimationAngelSquareDefault = new Texture2D[10];
		for (int i=0; i<textureAnimationAngelCircleDefault.Length; i++)
		{
			textureAnimationAngelCircleDefault[i] = ZaltevikTextureManager.GetTexture("Animations/angel_circle_animation/angel_circle_animation_" + (i+1));  
			textureAnimationAngelSquareDefault[i] = ZaltevikTextureManager.GetTexture("Animations/angel_square_animation/angel_square_animation_" + (i+1));  
		}
		// Started by string name so that StopCoroutine("SpriteAnimateAngelDefault") elsewhere can
		// stop it; a reference-based start could not be stopped that way.
		StartCoroutine("SpriteAnimateAngelDefault"); // Start the animations.
	}

	/// <summary>
	/// Animate the wings of the angel.
	/// </summary>
	public IEnumerator SpriteAnimateAngelWings()
	{	
		// Change the material of the wings object of the angel.
		GetComponent<AnimateAngelScript>().angelWings.renderer.material.mainTexture = textureAngelWing1;
		yield return new WaitForSeconds(0.08f);
		GetComponent<AnimateAngelScript>().angelWings.renderer.material.mainTexture = textureAngelWing2;
		yield return new WaitForSeconds(0.12f);
		GetComponent<AnimateAngelScript>().angelWings.renderer.material.mainTexture = textureAngelWing1;
		yield return new WaitForSeconds(0.08f);
		// Restarting at the end makes the wing flap loop forever, one cycle every 0.28 seconds
		// (0.08 + 0.12 + 0.08).
		StartCoroutine(SpriteAnimateAngelWings());
	}
	
	private IEnumerator SpriteAnimateElectrifiedAngel() // Animate the electrified angel exclamation mark.
	{
		// The default and laugh loops also set mainTexture, so they are stopped first to keep them
		// from overwriting the electrified frames.
		StopCoroutine("SpriteAnimateAngelDefault"); // Stop other animations.
		StopCoroutine("SpriteAnimateAngelLaugh");
		transform.renderer.material.mainTexture = textureElectrifiedWhiteAngel;
		// Create the opacity and rotation animations.
		SetAngelOpacity(gameObject);
		// Each rotation and shift is undone in the second half, so the object ends every 0.2
		// second cycle where it began.
		transform.Rotate(new Vector3(0,0,1)); 
		transform.Translate(new Vector3(0,0,0.5f)); 	
		transform.renderer.material.mainTextureScale = new Vector2(1,1);
		yield return new WaitForSeconds(0.1f);
		transform.renderer.material.mainTexture = textureElectrifiedBlackAngel;
		transform.Rotate(new Vector3(0,0,-1));
		transform.Translate(new Vector3(0,0,-0.5f)); 
		transform.renderer.material.mainTextureScale = new Vector2(-1,-1);
		yield return new WaitForSeconds(0.1f);	
		// The restart is by name, so StopCoroutine("SpriteAnimateElectrifiedAngel") can end the
		// flicker.
		StartCoroutine("SpriteAnimateElectrifiedAngel");
	}
	
	private IEnumerator SpriteAnimateBackgroundElectrifiedAngel() // Background coroutine.
	{
		StopCoroutine("SpriteAnimateAngelDefault"); // Stop other animations.
		StopCoroutine("SpriteAnimateAngelLaugh");
		GetComponent<AnimateAngelScript>().bgAngelElectrified.renderer.material.mainTexture = textureBlackBgElectricity;
		// Create the opacity and rotation animations.
		SetAngelOpacity(GetComponent<AnimateAngelScript>().bgAngelElectrified.gameObject);
		GetComponent<AnimateAngelScript>().bgAngelElectrified.renderer.material.mainTextureScale = new Vector2(1,1);	
		yield return new WaitForSeconds(0.05f);	
		GetComponent<AnimateAngelScript>().bgAngelElectrified.renderer.material.mainTexture = textureWhiteBgElectricity;
		// Create the opacity and rotation animations.
		SetAngelOpacity(GetComponent<AnimateAngelScript>().bgAngelElectrified.gameObject);
		GetComponent<AnimateAngelScript>().bgAngelElectrified.renderer.material.mainTextureScale = new Vector2(-1,-1);
		yield return new WaitForSeconds(0.05f);	
		StartCoroutine("SpriteAnimateBackgroundElectrifiedAngel");
	}
	
	public IEnumerator SpriteAnimateAngelLaugh() // Play the laugh animation once, then go back to the default animation.
	{
		// Stopping itself first keeps a second laugh from interleaving frames with one already
		// playing.
		StopCoroutine("SpriteAnimateAngelLaugh");
		StopCoroutine("SpriteAnimateAngelDefault");
		Texture originalTexture = transform.renderer.material.mainTexture;
		// The shape is checked on every frame, so a change of form mid-animation switches frame
		// sets at once.
		for (int i=0; i<textureAnimationAngelCircleLaugh.Length; i++)
		{
			if (GetComponent<ChangingForm>().isBox) // If the angel is a square.
			{
				transform.renderer.material.mainTexture = textureAnimationAngelSquareLaugh[i];
			} else
			{
				transform.renderer.material.mainTexture = textureAnimationAngelCircleLaugh[i];
			}
			yield return new WaitForSeconds(0.1f);
		}
		// The prior texture is put back only while the game runs; in any other mode the last laugh
		// frame stays.
		if (ZaltevikGameManager.gameMode == ZaltevikGameManager.GAME_MODE.RUNNING)
		{
			transform.renderer.material.mainTexture = originalTexture;
		}
		StartCoroutine("SpriteAnimateAngelDefault");
	}
	
	public IEnumerator SpriteAnimateAngelDefault()
	{
		// The random 0.4 to 1 second pause keeps separate characters from animating in step.
		yield return new WaitForSeconds(Random.Range(0.4f,1f));
		Texture originalTexture = transform.renderer.material.mainTexture;
		for (int i=0; i<textureAnimationAngelCircleDefault.Length; i++)
		{
			if (GetComponent<ChangingForm>().isBox) // The same thing as above, but with the default animation.
			{
				transform.renderer.material.mainTexture = textureAnimationAngelSquareDefault[i];
			} else
			{
				transform.renderer.material.mainTexture = textureAnimationAngelCircleDefault[i];
			}
			yield return new WaitForSeconds(0.1f);
		}
		
		// Playing the frames backwards after forwards makes a ping-pong cycle of 20 frames, about
		// 2 seconds plus the pause.
		for (int i=textureAnimationAngelCircleDefault.Length-1; i >= 0; i--)
		{
			if (GetComponent<ChangingForm>().isBox)
			{
				transform.renderer.material.mainTexture = textureAnimationAngelSquareDefault[i];
			} else
			{
				transform.renderer.material.mainTexture = textureAnimationAngelCircleDefault[i];
			}
			yield return new WaitForSeconds(0.1f);
		}
		transform.renderer.material.mainTexture = originalTexture;
		StartCoroutine("SpriteAnimateAngelDefault");
	}
	
	/// <summary>
	/// Sets the angel opacity animation.
	/// </summary>
	/// <param name="_gameObject">_game object.</param>
	public void SetAngelOpacity(GameObject _gameObject)
	{
		// 0.6 is the default alpha used for the electrified flicker.
		SetAngelOpacity(_gameObject, 0.6f);
	}
	
	public void SetAngelOpacity(GameObject _gameObject, float _opacity)
	{
		Color color = _gameObject.renderer.material.color;
		color.a = _opacity;
		_gameObject.renderer.material.color = color;
	}
	
	public IEnumerator SpriteAnimateBurntAngel() // When the angel crashes into fire.
	{
		StopCoroutine("SpriteAnimateAngelLaugh");
		StopCoroutine("SpriteAnimateAngelDefault");
		Texture originalTexture = transform.renderer.material.mainTexture;		
		for (int i=0; i<textureAnimationBurntSquareAngel.Length; i++) // Like above, but with parts that have already been explained.
		{
			if (GetComponent<ChangingForm>().isBox)
			{
				transform.renderer.material.mainTexture = textureAnimationBurntSquareAngel[i];
			} else
			{
				transform.renderer.material.mainTexture = textureAnimationBurntCircleAngel[i];
			}
			yield return new WaitForSeconds(0.1f);
		}	
		if (ZaltevikGameManager.gameMode == ZaltevikGameManager.GAME_MODE.RUNNING)
		{
			transform.renderer.material.mainTexture = originalTexture;
		}	
		// Unlike the laugh, the burn loop restarts itself instead of returning to the default, so
		// it repeats until stopped.
		StartCoroutine("SpriteAnimateBurntAngel");
	}
	
	public IEnumerator SpriteAnimateAngelFire() // Animate the fire behind the angel.
	{
		StopCoroutine("SpriteAnimateAngelLaugh");
		StopCoroutine("SpriteAnimateAngelDefault");
		Texture originalTexture = GetComponent<AnimateAngelScript>().bgAngelElectrified.renderer.material.mainTexture;
		for (int i=0; i<textureAnimateAngelFire.Length; i++)
		{
			GetComponent<AnimateAngelScript>().bgAngelElectrified.renderer.material.mainTexture = textureAnimateAngelFire[i];
			yield return new WaitForSeconds(0.1f);
		}	
		if (ZaltevikGameManager.gameMode == ZaltevikGameManager.GAME_MODE.RUNNING)
		{
			GetComponent<AnimateAngelScript>().bgAngelElectrified.renderer.material.mainTexture = originalTexture;
		}	
		StartCoroutine("SpriteAnimateAngelFire");
	}
}

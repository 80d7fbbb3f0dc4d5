using UnityEngine;
using System.Collections;

/// <summary>
/// Loops the tornado frames assigned in the Inspector, 0.2 seconds each.
/// </summary>
public class SpriteAnimateTeleporter : MonoBehaviour
{
	
	public Texture2D[] textureAnimationTornadoArray; // The teleport animation, in a sequence.
	
	// Use this for initialization
	IEnumerator Start ()
	{
		// A random offset keeps several teleporters from showing the same frame at once.
		yield return new WaitForSeconds(Random.Range(0f,1f)); // Wait for a random time between 0 and 1 second.
		StartCoroutine("AnimateSpriteTeleporter"); // Start the animation.
	}
	
	public IEnumerator AnimateSpriteTeleporter() // Change different tornado textures.
	{
		for (int i=0; i<textureAnimationTornadoArray.Length; i++)
		{
			transform.renderer.material.mainTexture = textureAnimationTornadoArray[i];
			yield return new WaitForSeconds(0.2f);
		}
		StartCoroutine("AnimateSpriteTeleporter");
	}
}

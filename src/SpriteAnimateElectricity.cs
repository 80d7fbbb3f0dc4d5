/*
 * Makes the parent's texture flicker by mirroring it horizontally every 0.08 seconds, looping
 * forever.
 */
using UnityEngine;
using System.Collections;

public class SpriteAnimateElectricity : MonoBehaviour
{
	public bool isHorizontal = true;
	
	public void Start()
	{	
		StartCoroutine("AnimateElectricity");
	}
	
	private IEnumerator AnimateElectricity()
	{
		transform.parent.renderer.material.mainTextureScale = new Vector2(1,1);
		if (isHorizontal)
		{
			// Shifts right and then back left by the same 0.08, so the net offset per cycle is
			// zero.
			transform.parent.Translate(new Vector3(0.08f,0,0)); // Create a shaking animation.
		}
		yield return new WaitForSeconds(0.08f); // Wait for the right time.
		transform.parent.renderer.material.mainTextureScale = new Vector2(-1,1);
		if (isHorizontal) // The same as above.
		{
			transform.parent.Translate(new Vector3(-0.08f,0,0));
		}
		yield return new WaitForSeconds(0.08f);			
		StartCoroutine("AnimateElectricity");
	}
}

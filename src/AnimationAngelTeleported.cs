/*
 * Plays a teleport: the character shrinks, jumps to the destination hole and grows back. A running
 * flag drops new requests until the current one ends, and both colliders are switched on at the
 * end.
 */
using UnityEngine;
using System.Collections;

public class AnimationAngelTeleported : MonoBehaviour {

	bool isAnimationRunning = false;
		
	public void LaunchResizeCharacter(GameObject mDestinationMagicHole, float _maxFactor, float _minFactor){
		if(!isAnimationRunning)
		{
			StartCoroutine(LaunchResize(mDestinationMagicHole, _maxFactor, _minFactor));
		}
	}
	
	private IEnumerator LaunchResize(GameObject mDestinationMagicHole, float _maxFactor, float _minFactor){
		isAnimationRunning = true;
		
		yield return StartCoroutine(resizeCharacter(0.2f, _maxFactor, _minFactor));

		// Only x and y come from the hole; the character keeps its own z.
		transform.position = new Vector3(mDestinationMagicHole.transform.position.x, mDestinationMagicHole.transform.position.y, transform.position.z);
		
		yield return StartCoroutine(resizeCharacter(0.25f, _minFactor, _maxFactor));

		transform.GetComponent<BoxCollider>().enabled = true;
		transform.GetComponent<SphereCollider>().enabled = true;
		
		isAnimationRunning = false;
		
	}
	
	private IEnumerator resizeCharacter(float _time, float _maxFactor, float _minFactor){

		
		zaltevik.Interpolator interpoScale = new zaltevik.LinearInterpolator(_time, _maxFactor, _minFactor ,null);
		while(!interpoScale.isFinished()){
			// Only x and z scale change, both to the same interpolated value, while y is kept.
			transform.localScale = new Vector3(interpoScale.getValueAsFloat(), transform.localScale.y, interpoScale.getValueAsFloat());
		
			yield return null;
		}
	}
	
	
}

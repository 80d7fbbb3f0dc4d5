/*
 * When isToHide is set, the object blinks out of play after a random 0 to 3 second delay. It then
 * stays hidden for 3 seconds and shown for 1.5, over and over, toggling any BoxCollider with the
 * renderer.
 */
using UnityEngine;
using System.Collections;

public class AnimationHiddenScript : MonoBehaviour {

	

	public bool isToHide = false;
	bool mHided = false;

	IEnumerator Start () {

		if(isToHide){
			yield return new WaitForSeconds(Random.value * 3);
			StartCoroutine(hideTheHole(true));
		}
	}
	
	IEnumerator hideTheHole(bool _shouldHide){
		yield return new WaitForSeconds(_shouldHide ? 1.5f : 3.0f);

		renderer.enabled = !_shouldHide;
		mHided = _shouldHide;
		
		if(GetComponent<BoxCollider>()){
			gameObject.GetComponent<BoxCollider>().enabled = !_shouldHide;
		}
		
		StartCoroutine(hideTheHole(!_shouldHide));
	}
	
	public bool isHided(){
		return mHided;
	}
}

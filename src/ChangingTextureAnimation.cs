/*
 * Flips an object between its off and on textures at random intervals and exposes the current
 * state through isApperance. The coroutine is started by name, and Update stops it once the game
 * mode becomes FINISHED.
 */
using UnityEngine;
using System.Collections;

public class ChangingTextureAnimation : MonoBehaviour
{

	public bool isApperance = false;
	
	private BoxCollider mCollider;
	private BoxCollider mBoxCollider;
	private Vector3 myOldSize;

	public Texture textureOn;
	public Texture textureOff;

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(0);
		StartCoroutine("disappearCollider");
	}

	// Update is called once per frame
	void Update () {
		if(ZaltevikGameManager.gameMode == ZaltevikGameManager.GAME_MODE.FINISHED){
			StopAllCoroutines();
		}
	}

	public IEnumerator disappearCollider() {
		// Each cycle picks one wait between 0.5 and 1.5 seconds and uses it for both the off and
		// on phases.
		float waitingValue = Random.value + 0.5f;
		
		
		gameObject.renderer.material.mainTexture = textureOff;
		isApperance = false;
		
		yield return new WaitForSeconds(waitingValue);
		
		gameObject.renderer.material.mainTexture = textureOn;
		isApperance = true;
		
		yield return new WaitForSeconds(waitingValue);
		
		StartCoroutine("disappearCollider");
	}
	

}

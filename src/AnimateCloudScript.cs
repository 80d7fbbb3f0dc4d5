/*
 * Keeps a cloud drifting endlessly. Each pass slides it one unit over three seconds, then starts a
 * fresh pass from where it stopped.
 */
using UnityEngine;
using System.Collections;

public class AnimateCloudScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(animateCloud());

	}
	
	public IEnumerator animateCloud () {
		
		// Integer Random.Range excludes its upper bound, so delta is 0 or 1 and the step is one
		// unit right or left.
		int delta = Random.Range(0, 2);
		
		Vector3 newPosition = Vector3.zero;
		switch (delta) {
		case 0:
			newPosition = transform.position + new Vector3(1, 0, 0);
			break;
		case 1:
			newPosition = transform.position + new Vector3(-1, 0, 0);
			break;
		case 2:
			newPosition = transform.position + new Vector3(1, 1, 0);
			break;
		case 3:
			newPosition = transform.position + new Vector3(-1, 1, 0);
			break;
		case 4:
			newPosition = transform.position + new Vector3(1, -1, 0);
			break;
		case 5:
			newPosition = transform.position + new Vector3(-1, -1, 0);
			break;
		case 6:
			newPosition = transform.position + new Vector3(0, 1, 0);
			break;
		case 7:
			newPosition = transform.position + new Vector3(0, -1, 0);
			break;
		}
		
		zaltevik.Interpolator interpo = new zaltevik.LinearInterpolator(3, transform.position, newPosition, null);
		while(!interpo.isFinished()){
			transform.position = interpo.getValueAsVector3();
			yield return 0;
		}
		
		StartCoroutine(animateCloud());
	}
}

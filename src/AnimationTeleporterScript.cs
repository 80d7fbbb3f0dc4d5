using UnityEngine;
using System.Collections;
using zaltevik;

/// <summary>
/// Squashes a character, moves it to mDestinationMagicHole, then stretches it back; the flag drops
/// any extra calls while this runs.
/// </summary>
public class AnimationTeleporterScript : MonoBehaviour {

	//TheTeleporterDestination
	public GameObject mDestinationMagicHole = null;

	//Indicateur pour empêcher les faux inputs
	private bool isAnimationRunning = false;


	public void LaunchResizeCharacter(GameObject _gameObject, float _maxFactor, float _minFactor) {
		// A second call during the animation is ignored, not queued, so overlapping resizes never
		// fight over the scale.
		if (!isAnimationRunning) {
			StartCoroutine(LaunchResize(_gameObject, _maxFactor, _minFactor));
		}
	}


	private IEnumerator LaunchResize(GameObject _gameObject, float _maxFactor, float _minFactor) {
		isAnimationRunning = true;
		// The move waits until the squash finishes; the stretch back takes 0.25 seconds against
		// 0.2 for the squash.
		yield return StartCoroutine(resizeCharacter(_gameObject, 0.2f, _maxFactor, _minFactor));
		// Only x and y come from the destination; z is kept so draw depth does not change.
		_gameObject.transform.position = new Vector3(mDestinationMagicHole.transform.position.x, mDestinationMagicHole.transform.position.y, _gameObject.transform.position.z);
		yield return StartCoroutine(resizeCharacter(_gameObject, 0.25f, _minFactor, _maxFactor));
		isAnimationRunning = false;
	}


	/// <summary>
	/// Changer la scale du personnage
	/// </summary>
	/// <param name="_gameObject">Le personnage en question</param>
	/// <param name="_time">Combien de temps ça dure</param>
	/// <param name="_maxFactor">Point A</param>
	/// <param name="_minFactor">Point B</param>
	private IEnumerator resizeCharacter(GameObject _gameObject, float _time, float _maxFactor, float _minFactor) {
		Interpolator interpoScale = new LinearInterpolator(_time, _maxFactor, _minFactor, null);
		while(!interpoScale.isFinished()) {
			// Both x and z follow the interpolated value, while y is kept as it stands.
			_gameObject.transform.localScale = new Vector3(interpoScale.getValueAsFloat(), _gameObject.transform.localScale.y, interpoScale.getValueAsFloat());
			yield return null;
		}
	}
}

/*
 * Spins a missile while its parent SniperScript allows it, and animates the explosion child by
 * scaling and fading it.
 */
using UnityEngine;
using System.Collections;

public class MissileScript : MonoBehaviour {
	
	private bool isToStopRotation = false;

	void Update()
	{
		// The parent must carry a SniperScript; the spin is 0.5 degree per frame about local z.
		if(!transform.parent.GetComponent<SniperScript>().isRotationAdded)
			return;
		transform.RotateAroundLocal(new Vector3(0, 0, 1) , 0.5f);
	}

	/// <summary>
	/// Scale runs from _maxFactor to _minFactor over _time, while alpha runs from _minOpacity to
	/// _maxOpacity over a fixed 0.9 seconds; the loop stops when either finishes.
	/// </summary>
	public IEnumerator animateBoom(float _time, float _maxFactor, float _minFactor, float _maxOpacity, float _minOpacity)
	{
		isToStopRotation = true;
		
		zaltevik.Interpolator interpoScale = new zaltevik.LinearInterpolator(_time ,_maxFactor, _minFactor, null);
		zaltevik.Interpolator interpo = new zaltevik.LinearInterpolator(0.9f ,_minOpacity, _maxOpacity, null);
		while(!interpoScale.isFinished() && !interpo.isFinished())
		{
			
			transform.GetChild(0).transform.localScale = new Vector3(interpoScale.getValueAsFloat(), interpoScale.getValueAsFloat(), interpoScale.getValueAsFloat());
			Color iColor = transform.GetChild(0).renderer.material.color;
			iColor.a = interpo.getValueAsFloat();
			transform.GetChild(0).transform.renderer.material.color = iColor;
			yield return null;
		}
	}
}

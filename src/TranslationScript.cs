/*
 * Moves the object back and forth along x or y at 3 units per second while the game runs or is
 * ending, reversing direction on entering a trigger named MaxTranslation or MinTranslation.
 */
using UnityEngine;

public class TranslationScript : MonoBehaviour 
{
	public bool verticalTranslation;
	public GameObject MaxTranslation;
	public GameObject MinTranslation;
	private int delta = 1;
	private float translationFactor = 3.0f;

	void Update () 
	{
		if(ZaltevikGameManager.gameMode != ZaltevikGameManager.GAME_MODE.RUNNING && ZaltevikGameManager.gameMode != ZaltevikGameManager.GAME_MODE.BEFORE_END)
			return;
		// Both fields must be set, though reversal goes by object name, not by these references.
		if(MinTranslation == null || MaxTranslation == null)
			return;					
		if(verticalTranslation)
			YTranslate();
		else
			XTranslate();
	}

	void OnTriggerEnter(Collider _other)
	{
		if(_other.gameObject.name.Equals("MaxTranslation") || _other.gameObject.name.Equals("MinTranslation"))
			this.delta *= -1;
	}

	private void XTranslate()
	{
			// At 60 frames per second each local step is 0.05 units.
			transform.Translate(new Vector3(this.delta * (this.translationFactor  * Time.deltaTime),0, 0));

	}

	private void YTranslate()
	{
			transform.Translate(new Vector3(0, this.delta * (this.translationFactor * Time.deltaTime), 0));
	}
}

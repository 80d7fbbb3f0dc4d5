/*
 * Teleports a character that enters this trigger, unless an AnimationHiddenScript on this object
 * reports it hidden. A teleport counts the use for an achievement and starts resizing the
 * character toward the first child of this object's parent.
 */
using UnityEngine;
using System.Collections.Generic;
public class TeleporterBehaviorScript : MonoBehaviour {
	
	private int characterLayer;
	private List<Collider> colliders;
	public TeleporterBehaviorScript()
	{

	}
	void Start()
	{
		characterLayer = LayerMask.NameToLayer("Character");
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == characterLayer && this.GetComponent<AnimationHiddenScript>())
		{
			//if not hidden, we can teleport the angel
			if((this.GetComponent<AnimationHiddenScript>().isToHide &&!this.GetComponent<AnimationHiddenScript>().isHided() )||!this.GetComponent<AnimationHiddenScript>().isToHide)
			{
				(AchievementManager.instance.achievementDictionnary[AchievementUseTeleporter.Key] as AchievementUseTeleporter).incrementCount();
				// The character shrinks from its current x scale to half of it.
				other.GetComponent<AnimationAngelTeleported>().LaunchResizeCharacter( this.transform.parent.transform.GetChild(0).gameObject, other.transform.localScale.x,0.5f* other.transform.localScale.x);
				
			}
		}
		
	}
}

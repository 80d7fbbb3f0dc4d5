/*
 * Dresses an angel or demon character in the outfit textures currently held by ShopItemManager.
 * Start gives the body and head renderers new empty shared materials, then AssignOutfitTextures
 * picks textures by the object's tag and its ChangingForm box state and applies them. Objects with
 * neither tag, or with no texture chosen, get ShopItemManager.emptyTexture.
 */
using UnityEngine;

public class CharacterItemScript : MonoBehaviour {
	
	public Transform mCharacterBodyItem;

	public Transform mCharacterHeadItem;

	// Use this for initialization
	void Start () {
		
		Material bodyMaterial = ShopItemManager.instance.createEmptyMaterial("BodyMaterial");
		Material headMaterial = ShopItemManager.instance.createEmptyMaterial("HeadMaterial");
		
		mCharacterBodyItem.renderer.sharedMaterial = bodyMaterial;
		mCharacterHeadItem.renderer.sharedMaterial = headMaterial;
		
		AssignOutfitTextures();

	}
	
	public void AssignOutfitTextures()
	{
		Texture2D textureBody = null;
		Texture2D textureHead = null;
		
		if(CompareTag("Angel"))
		{
			// In box form the texture is loaded from Items/ under the chosen texture's name with
			// "circle" replaced by "square".
			if(GetComponent<ChangingForm>().isBox)
			{
				textureBody = ZaltevikTextureManager.GetTexture("Items/" + ShopItemManager.instance.angelBodyTexture.name.Replace("circle", "square"), false);
				textureHead = ZaltevikTextureManager.GetTexture("Items/" + ShopItemManager.instance.angelHeadTexture.name.Replace("circle", "square"), false);
			}
			else
			{
				textureBody = ShopItemManager.instance.angelBodyTexture;
				textureHead = ShopItemManager.instance.angelHeadTexture;
			}
		}
		else if(CompareTag("Demon"))
		{
			if(GetComponent<ChangingForm>().isBox)
			{
				textureBody = ZaltevikTextureManager.GetTexture("Items/" + ShopItemManager.instance.demonBodyTexture.name.Replace("circle", "square"), false);
				textureHead = ZaltevikTextureManager.GetTexture("Items/" + ShopItemManager.instance.demonHeadTexture.name.Replace("circle", "square"), false);
			}
			else
			{
				textureBody = ShopItemManager.instance.demonBodyTexture;
				textureHead = ShopItemManager.instance.demonHeadTexture;
			}
		}

		if(textureHead == null) textureHead = ShopItemManager.emptyTexture;
		if(textureBody == null) textureBody = ShopItemManager.emptyTexture;
		
		// In Unity, accessing renderer.material gives each renderer its own material instance, so
		// the texture set here does not reach other objects that use the shared material.
		mCharacterBodyItem.gameObject.renderer.enabled = true;
		mCharacterBodyItem.renderer.material.mainTexture = textureBody;
		mCharacterHeadItem.gameObject.renderer.enabled = true;
		mCharacterHeadItem.renderer.material.mainTexture = textureHead;
		
		// Each call pushes the body and head back by separate random depths between 0 and 0.09,
		// and the offsets add up over repeated calls.
		mCharacterBodyItem.transform.position += new Vector3(0,0,Random.Range(0.00f,0.09f));
		mCharacterHeadItem.transform.position += new Vector3(0,0,Random.Range(0.00f,0.09f));
		
	}
}

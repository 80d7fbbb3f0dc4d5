/*
 * Replaces the renderer's texture with a localised one when the language is not "eng" in any case.
 * Language fr with resourceName help loads Langage/fr/help_fr, and a texture that is not found
 * leaves the original.
 */
using UnityEngine;

public class HelpMultilingueScript : MonoBehaviour {

	public string resourceName = string.Empty;
	
	void Start () {
		if(!ZaltevikUIManager.instance.getLangage().ToLower().Equals("eng")){
			Texture2D tex = ZaltevikTextureManager.GetTexture("Langage/" + ZaltevikUIManager.instance.getLangage() + "/" + resourceName + "_" + ZaltevikUIManager.instance.getLangage(),false);
			if(tex != null){
				renderer.material.mainTexture = tex;
			}
		}
	}

}

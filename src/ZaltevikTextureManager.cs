/*
 * Loads Texture2D assets from Resources by path and caches them in one static dictionary shared by
 * all callers, so each path loads once until DeleteDictionnaryEntries clears it. An empty name
 * returns the fallback icon without caching, and a null name returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using zaltevik;

public class ZaltevikTextureManager {

	private static Dictionary<string, Texture2D> textureDictionnary = new Dictionary<string, Texture2D>();

	public static Texture2D GetTexture(string _textureName){
		return GetTexture (_textureName, true);
	}

	public static Texture2D GetTexture(string _textureName, bool _defaultImage){
		if (_textureName == null)
			return null;

		if (_textureName.Equals (string.Empty)) {
			return (Texture2D)Resources.Load("icon_prilaro", typeof(Texture2D));
		}

		if (!textureDictionnary.ContainsKey (_textureName)) {
			// A failed load with _defaultImage false caches null, so later calls return null
			// without retrying.
			textureDictionnary.Add (_textureName, loadTexture (_textureName, _defaultImage));
		}

		return textureDictionnary[_textureName];
	}

	//TO USE BEFORE LOAD A NEW SCENE
	public static void DeleteDictionnaryEntries(){
		textureDictionnary.Clear ();
	}

	private static Texture2D loadTexture(string path, bool _defaultImage){
		if (path == null)
			return null;
		
		Texture2D texture = (Texture2D)Resources.Load (path, typeof(Texture2D));
		if (_defaultImage && !texture) {
			ZaltevikUtil.showLog("Texture at path '"+path+"' doesn't exist...",1);
			texture = (Texture2D)Resources.Load ("icon_prilaro", typeof(Texture2D));
		}
		
		return texture;
	}
}

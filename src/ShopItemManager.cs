/*
 * Builds the shop catalogue and remembers which head and body textures the angel and the demon
 * wear. A lazily found or created singleton exposes it. On Awake it makes a 1x1 placeholder
 * texture, restores the four worn textures from their saved Items/ paths with the placeholder as
 * fallback, and fills both outfit lists. Each texture setter saves its path at once, so the worn
 * look persists.
 */
using UnityEngine;
using System.Collections;

public class ShopItemManager : MonoBehaviour
{
	private const string PREF_ANGEL_HEAD = "PREF_ITEM_ANGEL_HEAD";
	private const string PREF_ANGEL_BODY = "PREF_ITEM_ANGEL_BODY";
	private const string PREF_DEMON_HEAD = "PREF_ITEM_DEMON_HEAD";
	private const string PREF_DEMON_BODY = "PREF_ITEM_DEMON_BODY";
	
	/// <summary>
	/// Static placeholder texture; it stays null until an instance's Awake runs.
	/// </summary>
	public static Texture2D emptyTexture;
	private Texture2D mAngelHeadTexture;
	private Texture2D mAngelBodyTexture;
	private Texture2D mDemonHeadTexture;
	private Texture2D mDemonBodyTexture;
	
	/// <summary>
	/// Each outfit base adds four entries, so the 17 bases give 68 items in each list.
	/// </summary>
	public System.Collections.ArrayList angelOutfitArray = new System.Collections.ArrayList();
	public System.Collections.ArrayList demonOutfitArray = new System.Collections.ArrayList();
	
	private static ShopItemManager ad_Instance = null;
	public static ShopItemManager instance {
		get {
			// Look for an existing ShopItemManager first.
			if (ad_Instance == null) {
				ad_Instance = FindObjectOfType(typeof(ShopItemManager)) as ShopItemManager;
				
				// If the ShopItemManager object still hasn't been found, we automatically create one in the scene.
				if (ad_Instance == null) {
					ZaltevikUtil.showLog("Could not locate an ShopItemManager object. Creating one...");
					// If a UIManager object exists, the new component is attached to it; otherwise
					// a new ShopItemManager object hosts it.
					GameObject obj = GameObject.Find("UIManager");
					if (obj == null)
						obj = new GameObject("ShopItemManager");
					ad_Instance = obj.AddComponent(typeof(ShopItemManager)) as ShopItemManager;
				}
			}
			
			return ad_Instance;
		}
	}
	
	public Material createEmptyMaterial(string iMaterialName)
	{
		// Materials made here show the placeholder, so this only gives them a texture after Awake
		// has set emptyTexture.
		Material mat = new Material(Shader.Find("Unlit/Transparent"));
		mat.name = iMaterialName;
		mat.mainTexture = emptyTexture;
		return mat;
	}
	
	public Texture2D angelHeadTexture
	{
		get
		{
			return mAngelHeadTexture;
		}
		set
		{
			mAngelHeadTexture = value;
			// Saves the path as Items/ plus the texture name, the same form Awake reads back. A
			// null value throws on value.name.
			PlayerPrefs.SetString(PREF_ANGEL_HEAD, "Items/" + value.name);
		}
	}
	public Texture2D angelBodyTexture
	{
		get
		{
			return mAngelBodyTexture;
		}
		set
		{
			mAngelBodyTexture = value;
			PlayerPrefs.SetString(PREF_ANGEL_BODY, "Items/" + value.name);
		}
	}
	public Texture2D demonHeadTexture
	{
		get
		{
			return mDemonHeadTexture;
		}
		set
		{
			mDemonHeadTexture = value;
			PlayerPrefs.SetString(PREF_DEMON_HEAD, "Items/" + value.name);
		}
	}
	public Texture2D demonBodyTexture
	{
		get
		{
			return mDemonBodyTexture;
		}
		set
		{
			mDemonBodyTexture = value;
			PlayerPrefs.SetString(PREF_DEMON_BODY, "Items/" + value.name);
		}
	}
	
	void Awake()
	{
		// Creates the 1x1 placeholder used for any slot that has no loadable saved texture.
		emptyTexture = new Texture2D(1,1);
		emptyTexture.SetPixel(1,1, Color.clear);
		emptyTexture.Apply();
		// With no saved path, the lookup gets the default name a. Any null result is replaced by
		// the placeholder below.
		mAngelHeadTexture = ZaltevikTextureManager.GetTexture(PlayerPrefs.GetString(PREF_ANGEL_HEAD, "a"), false);
		mAngelBodyTexture = ZaltevikTextureManager.GetTexture(PlayerPrefs.GetString(PREF_ANGEL_BODY, "a"), false);
		mDemonHeadTexture = ZaltevikTextureManager.GetTexture(PlayerPrefs.GetString(PREF_DEMON_HEAD, "a"), false);
		mDemonBodyTexture = ZaltevikTextureManager.GetTexture(PlayerPrefs.GetString(PREF_DEMON_BODY, "a"), false);
		// Unloadable slots fall back to the placeholder, so the getters return it instead of null.
		if (mAngelHeadTexture == null)
			mAngelHeadTexture = emptyTexture;
		if (mAngelBodyTexture == null)
			mAngelBodyTexture = emptyTexture;
		if (mDemonHeadTexture == null)
			mDemonHeadTexture = emptyTexture;
		if (mDemonBodyTexture == null)
			mDemonBodyTexture = emptyTexture;
		
		/// Angel items
		loadShopItem(angelOutfitArray, "img_monocle", 400);
		// Listed by rising price, from 400 up to 8000 coins.
		loadShopItem(angelOutfitArray, "img_footballeur", 500);
		loadShopItem(angelOutfitArray, "img_charlie_chaplin", 600);
		loadShopItem(angelOutfitArray, "img_swimmer", 1000);
		loadShopItem(angelOutfitArray, "img_maroco", 1200);
		loadShopItem(angelOutfitArray, "img_police_officer", 1500);
		loadShopItem(angelOutfitArray, "img_ibuki", 1700);
		loadShopItem(angelOutfitArray, "img_wrestler", 2000);
		loadShopItem(angelOutfitArray, "img_pilot", 2200);
		loadShopItem(angelOutfitArray, "img_juri", 2400);
		loadShopItem(angelOutfitArray, "img_student", 2700);
		loadShopItem(angelOutfitArray, "img_nurse", 3500);
		loadShopItem(angelOutfitArray, "img_batman", 4000);
		loadShopItem(angelOutfitArray, "img_marlynmonoroe", 5000);
		loadShopItem(angelOutfitArray, "img_mickey", 6000);
		loadShopItem(angelOutfitArray, "img_bob_marley", 7000);
		loadShopItem(angelOutfitArray, "img_hellokitty", 8000);
		
		/// Demon items
		loadShopItem(demonOutfitArray, "img_worker", 300);
		// Prices rise from 300 to 7900 coins, in the same order as demonOutfitArray.
		loadShopItem(demonOutfitArray, "img_el_fuerte", 400);
		loadShopItem(demonOutfitArray, "img_hiphop", 500);
		loadShopItem(demonOutfitArray, "img_thief", 900);
		loadShopItem(demonOutfitArray, "img_chinois", 1100);
		loadShopItem(demonOutfitArray, "img_inspector", 1400);
		loadShopItem(demonOutfitArray, "img_hakan", 1600);
		loadShopItem(demonOutfitArray, "img_warrior", 1900);
		loadShopItem(demonOutfitArray, "img_ninja", 2100);
		loadShopItem(demonOutfitArray, "img_freinkenstein", 2300);
		loadShopItem(demonOutfitArray, "img_deejay", 2600);
		loadShopItem(demonOutfitArray, "img_cowboy", 3400);
		loadShopItem(demonOutfitArray, "img_astronaut", 3900);
		loadShopItem(demonOutfitArray, "img_rocker", 4900);
		loadShopItem(demonOutfitArray, "img_m_bison", 5900);
		loadShopItem(demonOutfitArray, "img_pirate", 6900);
		loadShopItem(demonOutfitArray, "img_guile", 7900);
	}
	
	/// <summary>
	/// Adds four variants of one base at the same price, in this order: head square, body square,
	/// head circle, body circle.
	/// </summary>
	private void loadShopItem(ArrayList iList, string iBase, int iPrice)
	{
		iList.Add(new ShopItem(iBase, iPrice, true, true));
		iList.Add(new ShopItem(iBase, iPrice, false, true));
		iList.Add(new ShopItem(iBase, iPrice, true, false));
		iList.Add(new ShopItem(iBase, iPrice, false, false));
	}
	
}

/*
 * Describes one outfit piece for sale and keeps its purchase state in PlayerPrefs under a key
 * built from its base name, slot and shape. The constructor loads that state, and the status
 * setter writes it back straight away.
 */
using UnityEngine;

public class ShopItem {
	public enum Status { STATUS_NONE, STATUS_BOUGHT, STATUS_EQUIPED }
	
	private string mKey;
	private Texture2D mTexture;
	private int mPrice;
	private bool mIsHead;
	private bool mIsSquare;
	private Status mStatus;
	
	public ShopItem(string iBase, int iPrice, bool iHead, bool iSquare)
	{
		// Example: base img_ninja, head, square gives the key img_ninja_head_square, which is also
		// the texture path under Items/.
		mKey = iBase + "_" + ((iHead) ? "head" : "body" ) + "_" + ((iSquare) ? "square" : "circle");
		mTexture = ZaltevikTextureManager.GetTexture("Items/" + mKey);
		mPrice = iPrice;
		mIsHead = iHead;
		mIsSquare = iSquare;
		// Stored codes are 1 for bought and 2 for equipped; any other value, including an unset 0,
		// means none.
		var savedStatus = PlayerPrefs.GetInt(mKey, 0);
		if (savedStatus == 1) 
			mStatus = Status.STATUS_BOUGHT;
		else if (savedStatus == 2)
			mStatus = Status.STATUS_EQUIPED;
		else
			mStatus = Status.STATUS_NONE;
	}
	
	public string key
	{
		get
		{
			return mKey;
		}
	}
	
	public Texture2D texture
	{
		get
		{
			return mTexture;
		}
	}
	
	public int price
	{
		get
		{
			return mPrice;
		}
	}
	
	public bool isHead
	{
		get
		{
			return mIsHead;
		}
	}
	
	public bool isSquare
	{
		get
		{
			return mIsSquare;
		}
	}
	
	public Status status
	{
		get
		{
			return mStatus;
		}
		set
		{
			mStatus = value;
			switch(mStatus)
			{
				case Status.STATUS_NONE:
				PlayerPrefs.SetInt(mKey, 0);
				break;
				case Status.STATUS_BOUGHT:
				PlayerPrefs.SetInt(mKey, 1);
				break;
				case Status.STATUS_EQUIPED:
				PlayerPrefs.SetInt(mKey, 2);
				break;
			}
		}
	}
}

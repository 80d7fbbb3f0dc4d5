/*
 * Turns share and purchase result messages into coin rewards. Each share callback grants 300 coins
 * once per network and records that in PlayerPrefs. Purchase callbacks map a product identifier to
 * a fixed or randomized coin amount. Every grant goes through launchDisplayCoinWonPopup, which
 * adds the coins through CoinManager and refreshes the shop and achievements menus when
 * ZaltevikGUIMenu.instance exists.
 */
using System;
using UnityEngine;

public class ZaltevikWrapperCallbackManager : MonoBehaviour
{	
	public void CallbackFacebookShare(string iMessage)
	{
		// The flag persists in PlayerPrefs, so any share callback after the first for this network
		// grants nothing.
		if(PlayerPrefs.GetInt("SHARE_FACEBOOK_DONE", 0) == 0)
		{
			PlayerPrefs.SetInt("SHARE_FACEBOOK_DONE", 1);
			
			launchDisplayCoinWonPopup(300);
			
			// The menu may be absent, so the null check and component lookup keep the reward from
			// depending on the UI.
			if(ZaltevikGUIMenu.instance != null && ZaltevikGUIMenu.instance.GetComponent<MenuShop>())
			{
				ZaltevikGUIMenu.instance.GetComponent<MenuShop>().updateShopSocialFeatures();
			}
		}
	}
	
	public void CallbackTwitterShare(string iMessage)
	{
		if(PlayerPrefs.GetInt("SHARE_TWITTER_DONE", 0) == 0)
		{
			PlayerPrefs.SetInt("SHARE_TWITTER_DONE", 1);
			
			launchDisplayCoinWonPopup(300);
			
			if(ZaltevikGUIMenu.instance != null && ZaltevikGUIMenu.instance.GetComponent<MenuShop>())
			{
				ZaltevikGUIMenu.instance.GetComponent<MenuShop>().updateShopSocialFeatures();
			}
		}
	}
	
	// ---------------------------------------------------------------
	// Callbacks: Others
	// ---------------------------------------------------------------
	
	public void CallbackItemPurchaseSuccess(string iMessage)
	{	
		// Each coin pack matches either of two identifiers, and an identifier matching no branch
		// grants nothing.
		if(iMessage.Equals("buy_coins_5000") || iMessage.Equals("com.bradero.ios.item_buy_coins_5000"))
		{
			launchDisplayCoinWonPopup(5000);
		}
		else if(iMessage.Equals("buy_coins_10000") || iMessage.Equals("com.bradero.ios.item_buy_coins_10000"))
		{
			launchDisplayCoinWonPopup(10000);
		}
		else if(iMessage.Equals("buy_coins_25000") || iMessage.Equals("com.bradero.ios.item_buy_coins_25000"))
		{
			launchDisplayCoinWonPopup(25000);
		}
		else if(iMessage.Equals("buy_coins_50000") || iMessage.Equals("com.bradero.ios.item_buy_coins_50000"))
		{
			launchDisplayCoinWonPopup(50000);
		}
		else if(iMessage.Equals("buy_coins_100000") || iMessage.Equals("com.bradero.ios.item_buy_coins_100000"))
		{
			launchDisplayCoinWonPopup(100000);
		}
		else if(iMessage.Equals("small_donation"))
		{
			// The upper bound of Random.Range is exclusive, and integer division floors to whole
			// thousands, so 3000..5999 becomes 3000, 4000 or 5000.
			int donationCoinWon = UnityEngine.Random.Range(3000, 6000)/1000*1000;
			
			launchDisplayCoinWonPopup(donationCoinWon);
		}
		else if(iMessage.Equals("medium_donation"))
		{
			int donationCoinWon = UnityEngine.Random.Range(30000, 70000)/1000*1000;
			
			launchDisplayCoinWonPopup(donationCoinWon);
		}
		else if(iMessage.Equals("big_donation"))
		{
			int donationCoinWon = UnityEngine.Random.Range(60000, 140000)/1000*1000;
			
			launchDisplayCoinWonPopup(donationCoinWon);
		}
		
		// The coin labels refresh even when no identifier matched.
		if(ZaltevikGUIMenu.instance != null)
		{
			if(ZaltevikGUIMenu.instance.GetComponent<MenuShop>())
			{
				ZaltevikGUIMenu.instance.GetComponent<MenuShop>().updateTotalCoinsLabel();
			}
			if(ZaltevikGUIMenu.instance.GetComponent<MenuAchievements>())
			{
				ZaltevikGUIMenu.instance.GetComponent<MenuAchievements>().updateTotalCoinsLabel();
			}
		}
	}
	
	private void processDonationCallback(int iMinRandom, int iMaxRandom)
	{
		// Uses the same rounding to thousands as the inline donation branches.
		int donationCoinWon = UnityEngine.Random.Range(iMinRandom, iMaxRandom)/1000*1000;
			
		launchDisplayCoinWonPopup(donationCoinWon);
	}
	
	private void launchDisplayCoinWonPopup(int iCoinWonCount)
	{
		// Coins are added before the UI updates, so the labels read the new total.
		CoinManager.addCoins(iCoinWonCount);
	
		if(ZaltevikGUIMenu.instance != null)
		{
			if(ZaltevikGUIMenu.instance.GetComponent<MenuShop>())
			{
				ZaltevikGUIMenu.instance.GetComponent<MenuShop>().updateTotalCoinsLabel();
				ZaltevikGUIMenu.instance.GetComponent<MenuShop>().displayCoinWonResultPopup(iCoinWonCount);
			}
			if(ZaltevikGUIMenu.instance.GetComponent<MenuAchievements>())
			{
				ZaltevikGUIMenu.instance.GetComponent<MenuAchievements>().updateTotalCoinsLabel();
			}
		}
	}
	
	/// <summary>
	/// A cancellation grants no coins and changes no state.
	/// </summary>
	public void CallbackItemPurchaseCancel(string iMessage)
	{	
	}
}

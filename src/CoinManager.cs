/*
 * Keeps the coin balance as one PlayerPrefs integer, which is read fresh on each call and is 0
 * when unset.
 */
using UnityEngine;

public class CoinManager
{

	private static string PREF_COIN = "PREF_COIN_COUNT";
	
	public static void addCoins(int iCoinCount)
	{
		PlayerPrefs.SetInt(PREF_COIN, getCoinCount() + iCoinCount);
	}
	
	public static void removeCoins(int iRemoveCount)
	{
		// Clamped at zero, so removing 50 from a balance of 30 stores 0.
		var cnt = getCoinCount() - iRemoveCount;
		if (cnt < 0) 
			cnt = 0;
		PlayerPrefs.SetInt(PREF_COIN, cnt);
	}
	
	public static int getCoinCount()
	{
		return PlayerPrefs.GetInt(PREF_COIN, 0);
	}
	
	public static bool isPurchasePossible(int iCointAmmountOfPurchase)
	{
		return (iCointAmmountOfPurchase <= getCoinCount());
	}
	
}

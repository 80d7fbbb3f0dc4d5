using UnityEngine;
using System.Collections;
using zaltevik;

public class ZaltevikAdManager : MonoBehaviour {

	private static ZaltevikAdManager ad_Instance = null;
	public static ZaltevikAdManager instance {
		get {
			if (ad_Instance == null) {
				ad_Instance = FindObjectOfType(typeof(ZaltevikAdManager)) as ZaltevikAdManager;
				
				if (ad_Instance == null) {
					ZaltevikUtil.showLog("Could not locate an ZaltevikAdManager object. Creating one...");
					
					//Create an object in the scene to track ad_Instance
					GameObject obj = GameObject.Find("UIManager");
					if(obj == null){
						obj = new GameObject("ZaltevikAdManager");
					}
					ad_Instance = obj.AddComponent(typeof(ZaltevikAdManager)) as ZaltevikAdManager;
				}
			}

			return ad_Instance;
		}
	}

	private bool adGenerated = false;

	public static bool isAdRemoved = false;

	private float timedAdDuration = 5.0f;

	void Start(){
		isAdRemoved = PlayerPrefs.GetInt ("PREF_AD_REMOVED", 0) == 1;
		if (!isAdRemoved) {
			isAdRemoved = ZaltevikWrapper.getInstance().isBannerRemoved();
		}
	}

	public void GenerateAd(){
		if (isAdRemoved) 
			return;
		if (adGenerated) 
			return;
		#if UNITY_ANDROID
		ZaltevikWrapper.getInstance().createBanner(ZaltevikWrapper.ANDROID_AD_TOP|ZaltevikWrapper.ANDROID_AD_CENTER);
		#endif
		#if UNITY_IOS
		zaltevik.ZaltevikWrapper.getInstance().createBanner(ZaltevikWrapper.IOS_AD_TOP);
		#endif
		#if UNITY_WEBPLAYER
		ZaltevikWrapper.getInstance().createBanner(ZaltevikWrapper.WEB_AD_TOP);
		#endif
		adGenerated = true;
	}

	//Check for which platform is running and show the ad banner depending on it
	public void ShowAd(){
		if (isAdRemoved)
			return;
		if (!adGenerated)
			return;
		StopCoroutine ("showTimedAd");
		#if UNITY_ANDROID	
		ZaltevikWrapper.getInstance().showBanner(); 
		#endif
		#if UNITY_IOS	
		zaltevik.ZaltevikWrapper.getInstance().showBanner();
		#endif
		#if UNITY_WEBPLAYER
		ZaltevikWrapper.getInstance().showBanner();
		#endif
	}

	//Check for which platform is running and hide the ad banner depending on it
	public void HideAd(){
		if (isAdRemoved)
			return;
		if (!adGenerated)
			return;
		StopCoroutine ("showTimedAd");
		#if UNITY_ANDROID	
		ZaltevikWrapper.getInstance().hideBanner(); 
		#endif
		#if UNITY_IOS	
		zaltevik.ZaltevikWrapper.getInstance().hideBanner();
		#endif
		#if UNITY_WEBPLAYER
		ZaltevikWrapper.getInstance().hideBanner();
		#endif
	}

	//Hide the banner after showing it for a few seconds
	public void ShowTimedAd(){
		if (isAdRemoved)
			return;
		if (!adGenerated)
			return;
		if(Screen.height <= 480){
			StartCoroutine ("showTimedAd");
		}else{
			ShowAd();
		}
	}

	IEnumerator showTimedAd () {
		ZaltevikWrapper.getInstance().showBanner(); 
		yield return new WaitForSeconds(timedAdDuration);
		ZaltevikWrapper.getInstance().hideBanner(); 
	}
}

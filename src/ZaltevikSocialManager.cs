using UnityEngine;
using zaltevik;

public class ZaltevikSocialManager : MonoBehaviour {

	public enum SOCIAL_NETWORK{
		FACEBOOK=0,TWITTER
	}

	private static ZaltevikSocialManager so_Instance = null;
	public static ZaltevikSocialManager instance {
		get {
			if (so_Instance == null) {
				so_Instance = FindObjectOfType(typeof(ZaltevikSocialManager)) as ZaltevikSocialManager;
				
				if (so_Instance == null) {
					ZaltevikUtil.showLog("Could not locate an ZaltevikSocialManager object. Creating one...");
					
					//Create an object in the scene to track so_Instance
					GameObject obj = GameObject.Find("UIManager");
					if(obj == null){
						obj = new GameObject("ZaltevikSocialManager");
					}
					so_Instance = obj.AddComponent(typeof(ZaltevikSocialManager)) as ZaltevikSocialManager;
				}
			}
			
			return so_Instance;
		}
	}

	public void PostMessageWin(SOCIAL_NETWORK _socialNetwork){
		switch (_socialNetwork) {
		case SOCIAL_NETWORK.FACEBOOK :
			ZaltevikAnalyticsManager.instance.TrackEvent ("HeavenHell", "ShareFacebookPopupWin", "Launch", 0);
			shareOnFacebook(ZaltevikConstants.DESCRIPTION, getWinMessage());
			break;
		case SOCIAL_NETWORK.TWITTER :
			ZaltevikAnalyticsManager.instance.TrackEvent ("HeavenHell", "ShareTwitterPopupWin", "Launch", 0);
			shareOnTwitter(getWinMessage() + " from @nelphygames");
			break;
		}
	}

	public void PostMessageLost(SOCIAL_NETWORK _socialNetwork){
		switch (_socialNetwork) {
		case SOCIAL_NETWORK.FACEBOOK :
			ZaltevikAnalyticsManager.instance.TrackEvent ("HeavenHell", "ShareFacebookPopupLost", "Launch", 0);
			shareOnFacebook(ZaltevikConstants.DESCRIPTION, getLostMessage());
			break;
		case SOCIAL_NETWORK.TWITTER :
			ZaltevikAnalyticsManager.instance.TrackEvent ("HeavenHell", "ShareTwitterPopupLost", "Launch", 0);
			shareOnTwitter(getLostMessage() + " from @nelphygames");
			break;
		}
	}

	public void PostShare(SOCIAL_NETWORK _socialNetwork){
		switch (_socialNetwork) {
		case SOCIAL_NETWORK.FACEBOOK :
			ZaltevikAnalyticsManager.instance.TrackEvent ("HeavenHell", "ShareFacebookMenu", "Launch", 0);
			shareOnFacebook(ZaltevikConstants.DESCRIPTION, getShareMessage());
			break;
		case SOCIAL_NETWORK.TWITTER :
			ZaltevikAnalyticsManager.instance.TrackEvent ("HeavenHell", "ShareTwitterMenu", "Launch", 0);
			shareOnTwitter(getShareMessage().Replace("HeavenHell on", "HeavenHell from @nelphygames on"));
			break;
		}
	}

	private void shareOnFacebook(string _description, string _message){
		ZaltevikWrapper.getInstance ().shareOnFacebook (ZaltevikUtil.GetFacebookURLImage(), getLinkToShare() + "f", _description, _message);
	}

	private void shareOnTwitter(string _message){
		ZaltevikWrapper.getInstance ().shareOnTwitter (_message + " " + getLinkToShare() + "t");
	}

	public string getLinkToShare(){
		string link = ZaltevikConstants.URL_LINK_STORE;
		
		#if UNITY_ANDROID
		link += "a";
		#else
		link += "i";
		#endif
		return link;
	}

	public string getLostMessage(){
		return ZaltevikConstants.MESSAGE_LOST + " playing HeavenHell";
	}

	public string getWinMessage(){
		return ZaltevikConstants.MESSAGE_WIN + " playing HeavenHell";
	}

	public string getShareMessage(){
		string platform = string.Empty;
		#if UNITY_ANDROID
		platform = " on the Play Store!";
		#else
		platform = " from @nelphygames";
		#endif
		return "You should try HeavenHell" + platform;
	}
}

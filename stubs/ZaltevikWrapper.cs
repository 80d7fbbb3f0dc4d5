// Stand-in for the phone platform plug-in (device, ads, billing, social networks, analytics, account).
// The real plug-in is not rebuilt: each call prints one line "[platform] <member> <arguments>" and is kept
// in ZaltevikWrapper.calls for tests. Device answers come from this machine; the device id and the account
// are kept in a file beside the PlayerPrefs file (PlayerPrefs.path + ".device").
// Billing always answers unpaid: purchases end cancelled and the banner is never removed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace zaltevik {

	public class ZaltevikWrapper {

		public const int ANDROID_AD_TOP = 1;
		public const int ANDROID_AD_CENTER = 2;
		public const int IOS_AD_TOP = 1;
		public const int WEB_AD_TOP = 1;

		public static bool disableAndroidMarketDependencies = false;

		/// <summary>
		/// Every call so far, "<member> <arguments>" (without the "[platform] " of the printed line).
		/// </summary>
		public static List<string> calls = new List<string>();

		private static ZaltevikWrapper mInstance;

		public static ZaltevikWrapper getInstance() {
			if (mInstance == null) {
				mInstance = new ZaltevikWrapper();
			}
			return mInstance;
		}

		public bool bannerShown { get; private set; }

		private bool mBannerCreated;
		private string mDeviceFile;
		private string mUDID;
		private bool mAccountCreated;

		private static void record(string _member, params object[] _args) {
			string line = _args.Length == 0 ? _member : _member + " " + string.Join(" ", _args);
			calls.Add(line);
			Console.WriteLine("[platform] " + line);
		}

		// Device id and account, read once.
		private void loadDevice() {
			if (mUDID != null)
				return;
			mDeviceFile = PlayerPrefs.path + ".device";
			if (File.Exists(mDeviceFile)) {
				string[] lines = File.ReadAllLines(mDeviceFile);
				mUDID = lines[0];
				mAccountCreated = lines[1] == "account";
			} else {
				mUDID = Guid.NewGuid().ToString();
				saveDevice();
			}
		}

		private void saveDevice() {
			File.WriteAllText(mDeviceFile, mUDID + "\n" + (mAccountCreated ? "account" : "") + "\n");
		}

		private static ZaltevikWrapperCallbackManager callbackManager() {
			return UnityEngine.Object.FindObjectOfType(typeof(ZaltevikWrapperCallbackManager)) as ZaltevikWrapperCallbackManager;
		}

		private static void purchaseCancelled(string _item) {
			ZaltevikWrapperCallbackManager manager = callbackManager();
			if (manager != null) {
				manager.CallbackItemPurchaseCancel(_item);
			}
		}

		// Device

		public string getDeviceUDID() {
			record("getDeviceUDID");
			loadDevice();
			return mUDID;
		}

		public string getLanguage() {
			record("getLanguage");
			CultureInfo culture = CultureInfo.CurrentUICulture;
			return culture.Name == string.Empty ? "eng" : culture.ThreeLetterISOLanguageName;
		}

		public string getAndroidVersion() {
			record("getAndroidVersion");
			return "4.4";
		}

		public string getDeviceDisplayDensity() {
			record("getDeviceDisplayDensity");
			return "xhdpi";
		}

		public string getDeviceDisplayLayoutSize() {
			record("getDeviceDisplayLayoutSize");
			return "normal";
		}

		/// <summary>
		/// Milliseconds since start.
		/// </summary>
		public long getTotalTimeSpentOnApplication() {
			record("getTotalTimeSpentOnApplication");
			return (long)(Time.realtimeSinceStartup * 1000);
		}

		public void onUnityGameStarted() {
			record("onUnityGameStarted");
		}

		public void launchExitPopUp() {
			record("launchExitPopUp");
		}

		public void launchRatePopup() {
			record("launchRatePopup");
		}

		public void searchStoreForApplication(string _package) {
			record("searchStoreForApplication", _package);
		}

		public void launchZaltevikReferenceList() {
			record("launchZaltevikReferenceList");
		}

		public void startHeyzapButton(string _message) {
			record("startHeyzapButton", _message);
		}

		public void trackEvent(string _category, string _action, string _label, int _value) {
			record("trackEvent", _category, _action, _label, _value);
		}

		// Account

		public void launchZaltevikAccount() {
			record("launchZaltevikAccount");
			loadDevice();
			mAccountCreated = true;
			saveDevice();
		}

		public bool isAccountCreated() {
			record("isAccountCreated");
			loadDevice();
			return mAccountCreated;
		}

		// Ads

		public void createBanner(int _position) {
			record("createBanner", _position);
			mBannerCreated = true;
		}

		public void showBanner() {
			record("showBanner");
			bannerShown = mBannerCreated;
		}

		public void hideBanner() {
			record("hideBanner");
			bannerShown = false;
		}

		// Billing: always unpaid.

		public bool isBannerRemoved() {
			record("isBannerRemoved");
			return false;
		}

		public void startInAppDialog(string _item) {
			record("startInAppDialog", _item);
			purchaseCancelled(_item);
		}

		public void showPopupDisableBanner(string _imageURL, string _link, string _description, string _facebookMessage, string _twitterMessage) {
			record("showPopupDisableBanner", _imageURL, _link, _description, _facebookMessage, _twitterMessage);
			purchaseCancelled("disable_banner");
		}

		// Social networks: posted (printed) and reported done.

		public void shareOnFacebook(string _imageURL, string _link, string _description, string _message) {
			record("shareOnFacebook", _imageURL, _link, _description, _message);
			ZaltevikWrapperCallbackManager manager = callbackManager();
			if (manager != null) {
				manager.CallbackFacebookShare(_message);
			}
		}

		public void shareOnTwitter(string _message) {
			record("shareOnTwitter", _message);
			ZaltevikWrapperCallbackManager manager = callbackManager();
			if (manager != null) {
				manager.CallbackTwitterShare(_message);
			}
		}
	}
}

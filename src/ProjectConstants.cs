/*
 * Groups compile-time constants: service keys, product names and an integer version number. Other
 * code reads them through the class name; no instance is needed.
 */
using UnityEngine;

/// <summary>
/// Constains all the ProjectConstants.
///  Derives from MonoBeahaviour
/// </summary>
public class ProjectConstants : MonoBehaviour
{
	public const string facebookKey = "YOUR_FACEBOOK_APP_ID"; 
	public const string admobAndroidKey = "YOUR_ADMOB_ANDROID_KEY";
	public const string admobiOSKey = "YOUR_ADMOB_IOS_KEY";
	public const string analyticsKey = "YOUR_ANALYTICS_KEY"; 
	public const string productName = "HeavenHell";
    public const string buildProductName = "HeavenHell";
	public const string shortProductName = "heavenhell";
	public const int versionNumber = 15;
	
}

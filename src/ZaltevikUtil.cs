using UnityEngine;
using System.Collections;

public class ZaltevikUtil {

	/// <summary>
	/// Logs are on until a game turns them off (MenuGameCenter does in defineScreen).
	/// </summary>
	public static bool displayLogs = true;

	public static void showLog(string _message){
		showLog(_message, 0);
	}

	/// <summary>
	/// _level: 0 log, 1 warning, 2 error.
	/// </summary>
	public static void showLog(string _message, int _level){
		if (!displayLogs)
			return;

		switch (_level) {
		case 1 :
			Debug.LogWarning(_message);
			break;
		case 2 :
			Debug.LogError(_message);
			break;
		default :
			Debug.Log(_message);
			break;
		}
	}

	/// <summary>
	/// Waits _seconds of real time, so it also ends while Time.timeScale is 0.
	/// Yield it directly or through StartCoroutine.
	/// </summary>
	public static IEnumerator WaitForSecRealtime(float _seconds){
		float end = Time.realtimeSinceStartup + _seconds;
		while (Time.realtimeSinceStartup < end) {
			yield return null;
		}
	}

	public static string GetFacebookURLImage(){
		return ZaltevikConstants.URL_FACEBOOK_IMAGE;
	}
}

/*
 * Sets the main camera's orthographic size from the rounded aspect ratio, smaller for wider
 * screens: 8.8 from 1.67, 9.5 from 1.5 and 10 from 1.33. Narrower ratios keep the scene value.
 */
using UnityEngine;

public class CameraPlatformSpecific : MonoBehaviour {
	
	void Awake()
	{
		float ratio = float.Parse(string.Format("{0:.##}",((float)Screen.width/(float)Screen.height)));

		if(ratio >= 1.67f){
			Camera.mainCamera.orthographicSize = 8.8f;
		}else if(ratio >= 1.5f){
			Camera.mainCamera.orthographicSize = 9.5f;
		}else if(ratio >= 1.33f){
			Camera.mainCamera.orthographicSize = 10.0f;
		}
	}
}

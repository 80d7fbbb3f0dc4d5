/*
 * Adjusts this background once in Awake for the screen's aspect ratio. The object named
 * FirstHellBackground is scaled up 5% at ratios of 1.33 and above. Any other background is moved
 * to a preset height for each ratio band.
 */
using UnityEngine;

public class BackgroundPlatformSpecific : MonoBehaviour {
	
	void Awake()
	{
		// Width over height is rounded to two decimals, so 1024x768 gives 1.33 and 960x640 gives
		// 1.5.
		float ratio = float.Parse(string.Format("{0:.##}",((float)Screen.width/(float)Screen.height)));
		
		if(name.Equals("FirstHellBackground")){	
			if(ratio >= 1.33f){
				transform.localScale *= 1.05f;
			}
			return;
		}
		

		
		if(ratio >= 1.67f){
			transform.position = new Vector3(transform.position.x,1.24f,transform.position.z);
		}else if(ratio >= 1.5f ){
				transform.position = new Vector3(transform.position.x,0.65f,transform.position.z);
		}else if(ratio >=  1.33f){
				transform.position = new Vector3(transform.position.x,0.0f,transform.position.z);
		}
	}
}

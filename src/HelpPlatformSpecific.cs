/*
 * Shifts this object by (1, 0.2, 0) only when the rounded aspect ratio is at least 1.33 and below
 * 1.5. The two wider bands add a zero vector.
 */
using UnityEngine;

public class HelpPlatformSpecific : MonoBehaviour {
	void Awake()
	{
		float ratio = float.Parse(string.Format("{0:.##}",((float)Screen.width/(float)Screen.height)));
		
		if(ratio >= 1.67f){
			transform.position += new Vector3(0.0f,0.0f,0.0f);
		}else if(ratio >= 1.5f){
			transform.position += new Vector3(0.0f,0.0f,0.0f);
		}else if(ratio >= 1.33f){
			transform.position += new Vector3(1.0f,0.2f,0.0f);
		} 
	}
}

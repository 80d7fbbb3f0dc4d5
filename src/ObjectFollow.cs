/*
 * Makes this object the camera's SmoothFollow target at start when isFirstTarget is set, and again
 * whenever an Angel-tagged collider enters its trigger.
 */
using UnityEngine;

public class ObjectFollow : MonoBehaviour {
	
	public bool isFirstTarget;
	
	void Start(){
		if( isFirstTarget )
		{
			Camera.mainCamera.GetComponent<SmoothFollow>().mTarget = gameObject;
		}
	}
	
	void OnTriggerEnter( Collider other  )
	{
		if( other.CompareTag("Angel") ){
			Camera.mainCamera.GetComponent<SmoothFollow>().mTarget = gameObject;
		}
	}
}

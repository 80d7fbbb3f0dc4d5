using UnityEngine;

/// <summary>
/// Keeps the background at the camera's height while its x, z and scale stay as they started.
/// </summary>
public class BackgroundCameraFollow : MonoBehaviour {
	
	private Vector3 backgroundPosition;
	private Vector3 backgroundScale;
	// Use this for initialization
	void Start () {
		backgroundPosition = this.transform.position;
		backgroundScale = this.transform.localScale;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		backgroundPosition.y = Camera.mainCamera.transform.position.y;
		this.transform.position =  backgroundPosition;
		// Scale is reset every frame to the value stored at Start.
		this.transform.localScale = backgroundScale;
	}
}

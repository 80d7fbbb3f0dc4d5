using UnityEngine;

/// <summary>
/// Marker read by other scripts; isLeft is true when the board faces left.
/// </summary>
public class fireBoardsDirection : MonoBehaviour {

	public bool isLeft;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

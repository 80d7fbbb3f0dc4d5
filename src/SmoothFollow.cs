/*
 * Eases the camera toward its target's x and y each frame, keeping its own z. At 60 fps with
 * damping 5, each frame covers about 0.083 of the gap.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public GameObject mTarget;
	public float mDamping = 5f;
	
	// Update is called once per frame
	void Update ()
	{
		if( mTarget != null)
		{
			Vector3 targetPosition = new Vector3(mTarget.transform.position.x, mTarget.transform.position.y, transform.position.z);
			transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * mDamping);
		}
	}
}

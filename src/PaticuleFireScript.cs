/*
 * Pushes any rigidbody its particles hit straight away from this emitter, with a force of 5 along
 * the unit direction.
 */
using UnityEngine;

public class PaticuleFireScript : MonoBehaviour {

	
	void OnParticleCollision(GameObject other) {
		Rigidbody body = other.rigidbody;
		if( body )
			{
			    Vector3 direction = other.transform.position - transform.position;
			    direction = direction.normalized;
			    body.AddForce(direction*5.0f);
			}
	}
}

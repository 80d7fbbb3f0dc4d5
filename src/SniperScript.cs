/*
 * Fires missiles in a loop. Start loads two textures, waits 2 seconds and starts launchMissile,
 * which spawns a missile as a child, picks a random direction and runs addMissileForce, then
 * repeats 1.8 seconds later while the game is running. addMissileForce grows the missile through
 * increaseSize, which also plays the sniper's recoil in addSniperForce and then enables spin. It
 * then pushes the missile, freezes it 0.3 seconds later and explodes it with an area impulse and
 * the boom animation.
 */
using UnityEngine;
using System.Collections;

public class SniperScript : MonoBehaviour {
	
	public GameObject mMissile;
	public bool isRotationAdded = false;
	public Vector3[] mMissileDirection;
	private Vector3 direction;
	private GameObject mMissileLaunched;
	private int selectedPosition;
	private bool isMissileLaunched = false;
	private float timeStep;
	public float radius;
	public float power;
	Texture2D textureSniper1;
    Texture2D textureSniper2;
	// Use this for initialization
	IEnumerator Start () {
		textureSniper1 = ZaltevikTextureManager.GetTexture("Animations/SniperAnimation/animation_sniper_1");
		textureSniper2 = ZaltevikTextureManager.GetTexture("Animations/SniperAnimation/animation_sniper_2");

		yield return new WaitForSeconds(2.0f);
		StartCoroutine(launchMissile());
	}
	
	IEnumerator launchMissile()
	{
		yield return new WaitForSeconds(0.5f);
		// The upper bound is exclusive, so the index is 0, 1 or 2 and mMissileDirection needs at
		// least three entries.
		selectedPosition = Random.Range(0, 3);
		mMissileLaunched = (GameObject)Instantiate(mMissile, new Vector3((this.transform.position.x + 2.1f ), (this.transform.position.y + 1.1f), 0), Quaternion.identity);
		if(mMissileLaunched)
		{
			mMissileLaunched.transform.parent = transform;//set the missile to the parent
		}
		// The flag is shared by every missile under this sniper, so clearing it halts spin until
		// the new missile finishes growing.
		isRotationAdded = false;
		StartCoroutine(addMissileForce(mMissileLaunched, selectedPosition) );
		isMissileLaunched = true;
		yield return new WaitForSeconds(1.8f );
		if(ZaltevikGameManager.gameMode == ZaltevikGameManager.GAME_MODE.RUNNING)
		{
			StartCoroutine(launchMissile());
		}
	}
	
	IEnumerator addSniperForce(GameObject iMissile)
	{
		yield return new WaitForSeconds(0.5f);
		Vector3 pos = this.transform.position;
		this.transform.rigidbody.isKinematic = false;
		zaltevik.Interpolator interpoForce = new zaltevik.LinearInterpolator(0.2f , 5.0f, 0.0f, null);
		// Start and end are equal, so this interpolator only serves as a 0.2 second timer.
		zaltevik.Interpolator interpoPosition = new zaltevik.LinearInterpolator(0.2f , this.transform.position.y, this.transform.position.y, null);
		while(!interpoForce.isFinished() && !interpoPosition.isFinished())
		{
			this.transform.rigidbody.AddForce(new Vector3(0.0f, interpoForce.getValueAsFloat(), 0.0f));
			this.renderer.material.mainTexture = textureSniper2;
			yield return null;
		}
		yield return new WaitForSeconds(0.2f);
		this.renderer.material.mainTexture = textureSniper1;
		this.transform.rigidbody.isKinematic = true;
		yield return new WaitForSeconds(0.1f);
		// The saved position is restored after the recoil, undoing any drift from the upward
		// force.
		this.transform.position = pos;
	}
	
	IEnumerator addMissileForce(GameObject iMissile, int selectedPosition)
	{
		// A single child is the explosion object, hidden during flight and shown at impact.
		if(iMissile.gameObject.transform.childCount == 1)
		{
			iMissile.gameObject.transform.GetChild(0).gameObject.active = false;
		}
		iMissile.transform.rigidbody.isKinematic = true;
		// The missile grows its x and y scale from 0.1 to its prefab x scale over 0.7 seconds
		// before it moves.
		yield return StartCoroutine(increaseSize(iMissile, 0.7f, 0.1f, iMissile.transform.localScale.x));
		iMissile.transform.rigidbody.isKinematic = false;
		iMissile.transform.rigidbody.AddForce(mMissileDirection[selectedPosition]);
		iMissile.transform.RotateAroundLocal(new Vector3(0, 0, 1) , 100);
		yield return new WaitForSeconds(0.3f );
		iMissile.transform.rigidbody.isKinematic = true;
		isMissileLaunched = false;
		if(iMissile.gameObject.transform.childCount == 1)
		{
			iMissile.gameObject.transform.GetChild(0).gameObject.active = true;
			(iMissile.GetComponent("MissileScript") as MissileScript).enabled = false;
			iMissile.transform.renderer.enabled = false;
			// Every rigidbody within radius, except one named FallingHellBoard, gets an impulse of
			// power, lifted by an upward modifier of 0.5.
			AddSniperForce(iMissile.transform.position);
			// The boom first grows from 1 to 2.5 over 0.5 seconds at full alpha, then shrinks from
			// 2.5 toward 0 while fading from 1 to 0, ending after 0.9 seconds when the fade
			// completes.
			yield return StartCoroutine((iMissile.GetComponent("MissileScript") as MissileScript).animateBoom(0.5f, 1.0f, 2.5f, 1.0f, 1.0f));
			yield return new WaitForSeconds(0.2f);
			StartCoroutine((iMissile.GetComponent("MissileScript") as MissileScript).animateBoom(1.0f, 2.5f, 0.0f ,0f, 1f));
			iMissile.gameObject.transform.GetChild(0).transform.position = new Vector3(iMissile.gameObject.transform.GetChild(0).transform.position.x, iMissile.gameObject.transform.GetChild(0).transform.position.y, 1.0f);
		}
		yield return new WaitForSeconds(1.0f);
		if(iMissile.gameObject)
		{
			Destroy(iMissile.gameObject, 1.0f);
		}
	}
	
	private void AddSniperForce(Vector3 pos)
	{
		Collider[] colliders = Physics.OverlapSphere(pos, radius);
		foreach(Collider hit in colliders){
			if(hit.rigidbody && hit.name != "FallingHellBoard")
				hit.rigidbody.AddExplosionForce(power, pos, radius, 0.5f, ForceMode.Impulse);
		}
	}
	
	IEnumerator increaseSize(GameObject _gameObject, float _time, float _maxFactor, float _minFactor)
	{
		zaltevik.Interpolator interpoScale = new zaltevik.LinearInterpolator(_time ,_maxFactor, _minFactor, null);			
		while(!interpoScale.isFinished())
		{
			_gameObject.transform.localScale = new Vector3(interpoScale.getValueAsFloat(), interpoScale.getValueAsFloat(), _gameObject.transform.localScale.z);
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		
		yield return StartCoroutine("addSniperForce", _gameObject);
		yield return new WaitForSeconds(0.1f);
		isRotationAdded = true;
	}
	
}

/*
 * Lets the player flip an object between a box form and a ball form by tapping or clicking it
 * during a running game. Start nudges angel wings in depth, caches both colliders and applies the
 * form chosen by isBox. Update raycasts from the pointer and, when this object is hit, stops the
 * sprite coroutines, swaps the form and restarts the default sprite coroutine. SetBox and SetBall
 * each leave one collider solid and the other a trigger, swap the texture and reapply outfit
 * textures.
 */
using UnityEngine;

public class ChangingForm : MonoBehaviour {
	public Texture mTextureBox;
	public Texture mTextureBall;
	private SphereCollider mSphereCollider;
	private BoxCollider mBoxCollider;

	public bool isBox = true;

	void Start()
	{
		if(tag.Equals("Angel"))
		{
			AnimateAngelScript mAnimateAngelScript = GetComponent<AnimateAngelScript>();
			// The wings move toward the camera by 0.2 plus up to 0.1 more at random, so the added
			// z lies between -0.2 and -0.3.
			mAnimateAngelScript.angelWings.transform.position = mAnimateAngelScript.angelWings.transform.position + new Vector3(0.0f,0.0f, -0.2f - Random.value/10);
		}
		
		mSphereCollider = gameObject.GetComponent<SphereCollider>();
		mBoxCollider  = gameObject.GetComponent<BoxCollider>();
		if(isBox)
			SetBox();
		else
			SetBall();
	}
	
	
	void Update()
	{
		if(ZaltevikGameManager.gameMode != ZaltevikGameManager.GAME_MODE.RUNNING)
			return;
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(Input.touchCount == 0)
				return;
			// Only the first touch in its Began phase counts, so a held finger toggles once rather
			// than every frame.
			if(Input.touches[0].phase != TouchPhase.Began)
				return;
		}
		else
		{
			if(!Input.GetMouseButtonDown(0))
				return;
		}
		RaycastHit hit = new RaycastHit();
		if(!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit,100.0f))
			return;	
		if(hit.transform.gameObject != gameObject)
			return;
		if(GetComponent<SpriteAnimateAngel>())
		{
			GetComponent<SpriteAnimateAngel>().StopCoroutine("SpriteAnimateAngelLaugh");
			GetComponent<SpriteAnimateAngel>().StopCoroutine("SpriteAnimateAngelDefault");
		}
		if(GetComponent<SpriteAnimateDemon>())
		{
			GetComponent<SpriteAnimateDemon>().StopCoroutine("SpriteAnimateDemonDefault");
		}
		if(!isBox)
		{
			
			SetBox();
		}
		else
		{
			SetBall();
		}
		if(GetComponent<SpriteAnimateAngel>())
		{
			GetComponent<SpriteAnimateAngel>().StartCoroutine("SpriteAnimateAngelDefault");
		}
		if(GetComponent<SpriteAnimateDemon>())
		{
			GetComponent<SpriteAnimateDemon>().StartCoroutine("SpriteAnimateDemonDefault");
		}
	}
	
	void SetBox()
	{
		mSphereCollider.isTrigger = true;
		mBoxCollider.isTrigger = false;

		renderer.material.mainTexture = mTextureBox;
		isBox = true;
		GetComponent<CharacterItemScript>().AssignOutfitTextures();
	}
	
	void SetBall()
	{
		mSphereCollider.isTrigger = false;
		mBoxCollider.isTrigger = true;

		renderer.material.mainTexture = mTextureBall;
		isBox = false;
		GetComponent<CharacterItemScript>().AssignOutfitTextures();
	}
}

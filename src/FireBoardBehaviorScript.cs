/*
 * Burns a board in steps. LunchAnimateFire starts animateFire, which spawns five fire prefabs
 * along the board 0.6 seconds apart and ramps up the emission of every child's three emitters at
 * each step. It then swaps in a burnt texture and runs disableFire, which ramps the emitters of
 * the first five children back down and destroys them. decreaseEmission is the shared helper that
 * moves an emitter's min and max emission linearly from start values to final values over a given
 * time.
 */
using UnityEngine;
using System.Collections;

public class FireBoardBehaviorScript : MonoBehaviour {

	public bool isLeft = false;
	Texture2D textureFallingBoardsBurnt;
    Texture2D textureBoardsBurnt;
	// Use this for initialization
	void Start () {
		// Clears any coroutines left on this component before the fire is started.
		base.StopAllCoroutines();
		textureBoardsBurnt = ZaltevikTextureManager.GetTexture("World6/BurntBoards");
		textureFallingBoardsBurnt = ZaltevikTextureManager.GetTexture("World6/BurntFallingBoards");
	}
	
	public void LunchAnimateFire()
	{
		this.StartCoroutine("animateFire");
	}

	/// <summary>
	/// The loop ends when either interpolator finishes, and values are cast to int, so fractions
	/// are truncated. Frames where the object is null or its emitter is disabled are skipped
	/// without ending the ramp.
	/// </summary>
	public IEnumerator decreaseEmission(float iTime, GameObject iGameObject, float iStartValueMin, float iStartValueMax, float iFinalValueMin, float iFinalValueMax)
	{
		zaltevik.Interpolator minInterpo = new zaltevik.LinearInterpolator(iTime ,iStartValueMin, iFinalValueMin, null);
		zaltevik.Interpolator maxInterpo = new zaltevik.LinearInterpolator(iTime, iStartValueMax, iFinalValueMax, null);
		
		while(!minInterpo.isFinished() && !maxInterpo.isFinished())
		{
			if((iGameObject!=null) 
			   && iGameObject.GetComponent<ParticleEmitter>().enabled)
			{
				iGameObject.GetComponent<ParticleEmitter>().minEmission = (int) minInterpo.getValueAsFloat();
				iGameObject.GetComponent<ParticleEmitter>().maxEmission = (int) maxInterpo.getValueAsFloat();
			}
			yield return 0;
		}
	}
	IEnumerator animateFire()
	{
		int time =0;
     	float fireStartUpY = 0f;;
    	float fireStartUpX;
		int factor;
		// For a left board the fire starts 0.5 inside the right end and moves toward negative x;
		// for example, at x 0 with x scale 10, flames fall at 4.5, 3.15, 1.8, 0.45 and -0.9.
		if(this.GetComponent< FireBoardBehaviorScript>().isLeft)
		{
			fireStartUpX = this.transform.position.x + this.transform.localScale.x/2 - 0.5f;
			factor = -1;
		}
		else
		{		
			fireStartUpX = this.transform.position.x - this.transform.localScale.x/2  + 0.5f;
			factor = 1;
		}
		while(time < 5 )
		{

			// A rotation of 90 to 92 degrees is treated as upright: flames stack along y from 2.5
			// below the centre, 1.2 apart, and each emitter gets an x random velocity of 1.
			if(this.transform.rotation.eulerAngles.z >= 90  && this.transform.rotation.eulerAngles.z <= 92  )
			{
				fireStartUpX = this.transform.position.x + 0.35f ;
				fireStartUpY = this.transform.position.y - 2.5f;
				GameObject fireInstanciation = (GameObject) Instantiate(FireBehavior.Singleton.fire, new Vector3(fireStartUpX-0.3f , fireStartUpY+ time*1.2f*factor, 0.5f), Quaternion.identity);
				fireInstanciation.transform.parent = this.gameObject.transform;
				for(int i = 0; i < fireInstanciation.transform.childCount; i++)
				{
					if(fireInstanciation.transform.GetChild(i).transform.GetComponent<ParticleEmitter>())
					{
						fireInstanciation.transform.GetChild(i).GetComponent<ParticleEmitter>().rndVelocity = new Vector3(1.0f , fireInstanciation.transform.GetChild(i).GetComponent<ParticleEmitter>().rndVelocity.y, fireInstanciation.transform.GetChild(i).GetComponent<ParticleEmitter>().rndVelocity.z);
					}
				}
			}
			else
			{
				// Otherwise y drifts 0.2 per step, downward for angles between 0 and 180 and
				// upward above 180; at exactly 180 neither applies and y keeps its previous value.
				if(this.transform.rotation.eulerAngles.z > 0 && this.transform.rotation.eulerAngles.z < 180)
				{
					fireStartUpY = this.transform.position.y - 0.2f*time;
				}
				if(this.transform.rotation.eulerAngles.z > 180)
				{
					fireStartUpY = this.transform.position.y + 0.2f*time;
				}
				if(this.transform.rotation.eulerAngles.z == 0)
				{
					fireStartUpY = this.transform.position.y - 0.2f ;
				}	
			 	GameObject fireInstanciation = (GameObject) Instantiate(FireBehavior.Singleton.fire, new Vector3(fireStartUpX + time*1.35f*factor, fireStartUpY , 0), Quaternion.identity);
				fireInstanciation.transform.parent = this.gameObject.transform;
		
			}

			// Every step restarts the ramps on all children, earlier flames included, so each
			// child needs three emitter children at indices 0 to 2.
			for(int i = 0; i < this.transform.childCount ;i++)
			{
				StartCoroutine(decreaseEmission(0.8f, this.transform.GetChild(i).GetChild(0).gameObject, 0.0f, 0.0f, 10.0f, 10.0f));
				StartCoroutine(decreaseEmission(0.8f, this.transform.GetChild(i).GetChild(1).gameObject, 0.0f, 0.0f, 10.0f, 15.0f));
				StartCoroutine(decreaseEmission(0.8f, this.transform.GetChild(i).GetChild(2).gameObject, 0.0f, 0.0f, 15.0f, 20.0f));
			}
			yield return new WaitForSeconds(0.6f);
			time++;
		}
		this.renderer.material.mainTexture = textureBoardsBurnt;
		
		// The falling board, matched by name, overrides the plain burnt texture.
		if(this.gameObject.name.Equals("FallingHellBoard"))
		{
			this.renderer.material.mainTexture = textureFallingBoardsBurnt;
		}
		yield return new WaitForSeconds(0.6f);
		StartCoroutine(disableFire());
	}

	IEnumerator disableFire()
	{
		for(int i = 0; i < 5; i++)
		{
			if(this.transform.GetChildCount() > 0)
			{
				StartCoroutine(decreaseEmission(0.2f, this.transform.GetChild(i).GetChild(0).gameObject, this.transform.GetChild(i).GetChild(0).gameObject.GetComponent<ParticleEmitter>().minEmission, this.transform.GetChild(i).GetChild(0).gameObject.GetComponent<ParticleEmitter>().maxEmission, 0.0f, 0.0f));
				StartCoroutine(decreaseEmission(0.2f, this.transform.GetChild(i).GetChild(1).gameObject, this.transform.GetChild(i).GetChild(1).gameObject.GetComponent<ParticleEmitter>().minEmission, this.transform.GetChild(i).GetChild(1).gameObject.GetComponent<ParticleEmitter>().maxEmission, 0.0f, 0.0f));
				yield return new WaitForSeconds(0.4f);
				if(this.transform.GetChildCount() > 0)
				{
					StartCoroutine(decreaseEmission(0.2f, this.transform.GetChild(i).GetChild(2).gameObject, this.transform.GetChild(i).GetChild(2).gameObject.GetComponent<ParticleEmitter>().minEmission, this.transform.GetChild(i).GetChild(2).gameObject.GetComponent<ParticleEmitter>().maxEmission, 0.0f, 0.0f));
				}
				yield return new WaitForSeconds(0.9f);
			}
		}
		// Each of the first five children is destroyed 0.2 seconds later.
		for(int i = 0; i < 5 ; i++)
		{
			if(this.transform.GetChildCount() > 0)
			{
				Destroy(this.transform.GetChild(i).gameObject, 0.2f);
			}
		}
		yield return new WaitForSeconds(0.6f);
	}
}

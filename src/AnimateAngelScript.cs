/*
 * Plays the angel's exit sequences: win, lost, electrified, burnt and missile. Start caches the
 * injured and gray textures that the lost and electrified paths swap in, so those paths need Start
 * to have run. Every path except missile ends in angelFlyAnimation, which strips the colliders,
 * pushes the rigidbody ten times and then destroys the object. The win and electrified paths also
 * advance their counter achievements.
 */
using UnityEngine;
using System.Collections;

public class AnimateAngelScript : MonoBehaviour
{
	public Transform angelWings, bgAngelElectrified;
	
	Texture2D textureAngelCircleInjured;
	Texture2D textureAngelSquareInjured;
	
	Texture2D textureElectrifiedGrayAngel;
	
	// Use this for initialization
	void Start ()
	{
		textureAngelCircleInjured = ZaltevikTextureManager.GetTexture("CharacterInjured/angel_circle_injured");
		textureAngelSquareInjured = ZaltevikTextureManager.GetTexture("CharacterInjured/angel_square_injured");

		textureElectrifiedGrayAngel = ZaltevikTextureManager.GetTexture("ElectricityTextures/ElectrifiededGrayAngel");
	}
		


	public void launchAngelWinAnimation(){

		// Achievement
		((AchievementSaveAngel)AchievementManager.instance.achievementDictionnary[AchievementSaveAngel.Key]).incrementCount();

		
		//Calcul raodmly the force
		float yForce = (Random.value +1) * 50 + 300;
		
		// Random.value lies between 0 and 1, so yForce spans 350 to 400. The x push scales with
		// the last frame time, about 7.5 at 60 frames per second, and this overload waits and
		// rotates first.
		StartCoroutine(angelFlyAnimation(new Vector3(Time.deltaTime*450, yForce, 0f)));
	}
	
	public void launchAngelLostAnimation(Vector3 _Force){
		// The circle or square injured texture is chosen by ChangingForm.isBox. yForce here spans
		// 400 to 450, and the flight starts without delay or rotation.
		this.angelWings.renderer.enabled = false;
		if(!transform.GetComponent<ChangingForm>().isBox){
			renderer.material.mainTexture = this.textureAngelCircleInjured;
		}
		else{
			renderer.material.mainTexture = this.textureAngelSquareInjured;
		}
		
		//Calcul raodmly the force
		float yForce = (Random.value +1) * 50 + 350;
		
		StartCoroutine(angelFlyAnimation( new Vector3(_Force.x, yForce, 0f), false));
	}
	
	/// <summary>
	/// These overloads fill in the defaults: waiting and rotation on, and 0.7 seconds between
	/// pushes.
	/// </summary>
	private IEnumerator angelFlyAnimation(Vector3 _force){
		yield return StartCoroutine(angelFlyAnimation(_force, true, 0.7f)); // true use delay and rotaiton
	}
	
	private IEnumerator angelFlyAnimation(Vector3 _force, bool _wait){
		yield return StartCoroutine(angelFlyAnimation(_force, _wait, 0.7f)); // true use delay and rotaiton
	}
	private IEnumerator angelFlyAnimation(Vector3 _force, float _duration){
		yield return StartCoroutine(angelFlyAnimation(_force, true, _duration)); // true use delay and rotaiton
	}
	
		
	private IEnumerator angelFlyAnimation(Vector3 _force, bool _wait, float _duration){
		
		
		if(_wait){
			// With waiting on, the pause is 0.8 seconds plus a small frame-time term, and
			// RotateAngel then runs alongside the pushes.
			yield return new WaitForSeconds(0.8f + Time.deltaTime * 1.25f);
			
			StartCoroutine(RotateAngel());
		}
		transform.position = transform.position  + new Vector3(0f, 0f, 3);
		StartCoroutine(GetComponent<SpriteAnimateAngel>().SpriteAnimateAngelWings());
		
		int nbBump = 0;
		
		Destroy(GetComponent<BoxCollider>());
		Destroy(GetComponent<SphereCollider>());
		while(nbBump < 10){
			// Scaling by mass gives each push the same velocity change whatever the mass. Ten
			// pushes at 0.7 seconds mean about 7 seconds of flight, and the object is removed half
			// a second later.
			rigidbody.AddForce(_force * rigidbody.mass);
			yield return new WaitForSeconds(_duration);
			nbBump++;
		}
		
		Destroy(gameObject, 0.5f);
	}
	
	private IEnumerator RotateAngel(){
		float initialTime = Time.time;
		
		gameObject.rigidbody.angularVelocity = Vector3.zero;
		gameObject.rigidbody.velocity =  Vector3.zero;
		
		Quaternion currentQuater = transform.localRotation;
		// Motion is zeroed, then the rotation eases toward this target at 0.6 of the way per
		// second since start. Lerp clamps at 1, so the turn completes after about 1.7 seconds; the
		// 10-second interpolator only sets how long the loop runs.
		Quaternion finalQuater = Quaternion.Euler(90f, 270f, 270f);
		
		zaltevik.Interpolator interpo = new zaltevik.LinearInterpolator(10, transform.localRotation.eulerAngles.x, 90f, null);
		
		while(!interpo.isFinished()){
			transform.localRotation = Quaternion.Lerp(currentQuater, finalQuater, (Time.time - initialTime) * 0.6f);
			yield return null;
		}
		yield return null;
		gameObject.rigidbody.angularVelocity = Vector3.zero;
		gameObject.rigidbody.velocity =  Vector3.zero;
	}
		
	
	// Electrified Angel
	public void launchAnimationElectrifiedAngel(){

		//Achievement
		((AchievementElectrifyAngel)AchievementManager.instance.achievementDictionnary[AchievementElectrifyAngel.Key]).incrementCount();

		StartCoroutine(angelElectrifiedAnimation());
	}
	
	private IEnumerator angelElectrifiedAnimation(){
		
		// Physics is frozen and y scale squashed to 0.001 while the electric effect plays. The
		// sprite coroutines are started by name so that StopCoroutine by name can end them after
		// 0.8 seconds. Gravity stays off afterwards, so only the pushes move the angel.
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		angelWings.renderer.enabled = false;
		bgAngelElectrified.renderer.enabled = true;
		
		GetComponent<SpriteAnimateAngel>().StartCoroutine("SpriteAnimateElectrifiedAngel");
		GetComponent<SpriteAnimateAngel>().StartCoroutine("SpriteAnimateBackgroundElectrifiedAngel");
		
		transform.localScale = new Vector3(transform.localScale.x, 0.001f, transform.localScale.z);
		
		
		
		yield return new WaitForSeconds(0.8f);
		
		GetComponent<SpriteAnimateAngel>().StopCoroutine("SpriteAnimateElectrifiedAngel");
		GetComponent<SpriteAnimateAngel>().StopCoroutine("SpriteAnimateBackgroundElectrifiedAngel");
		
		bgAngelElectrified.renderer.enabled = false;
		
		transform.renderer.material.mainTexture = this.textureElectrifiedGrayAngel;
		GetComponent<SpriteAnimateAngel>().SetAngelOpacity(gameObject, 1f);
		
		rigidbody.isKinematic = false;
		
		// yForce spans 150 to 200, with one second between the ten pushes.
		float yForce = (Random.value + 1) * 50 + 100;
		StartCoroutine(angelFlyAnimation(new Vector3(Time.deltaTime*350, yForce, 0f), false, 1f));
	}
	
	
	//===========================
	// MISSILE
	//===========================
	
	public void launchMissileAngelAnimation(){
		StartCoroutine(missileAngelAnimation());
	}
	
	private IEnumerator missileAngelAnimation(){
		// Particles are enabled on every child that has a ParticleRenderer, then the fade starts.
		for(int i = 0; i < gameObject.transform.GetChildCount(); i++){
			if(gameObject.transform.GetChild(i).GetComponent<ParticleRenderer>()){
				gameObject.transform.GetChild(i).GetComponent<ParticleRenderer>().enabled = true;
			}
		}
		StartCoroutine(fadeOutAngel());
		yield return new WaitForSeconds(0.8f);
	}
	
	public IEnumerator fadeOutAngel(){
		zaltevik.Interpolator interpo = new zaltevik.LinearInterpolator(0.9f, 1, 0, null);
		
		while(!interpo.isFinished()){
			
			// The yield sits inside the child loop, so one child's alpha changes per frame, and
			// every child must have a renderer. Alpha runs from 1 to 0 over 0.9 seconds before the
			// object is removed.
			for(int i = 0; i < gameObject.transform.GetChildCount(); i++){
				Color c = gameObject.transform.GetChild(i).renderer.material.color;
				c.a = interpo.getValueAsFloat();
				gameObject.transform.GetChild(i).renderer.material.color = c;
				yield return 0;
			}
		}
		
		Destroy(gameObject, 0.01f);
	}
	
	//====================
	// BURNT
	//====================
	private IEnumerator angelBurntAnimation(){
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		bgAngelElectrified.renderer.enabled = true;
		
		// The background moves 10 units along z and shows burning sprites in place of the electric
		// ones.
		bgAngelElectrified.position = new Vector3(bgAngelElectrified.position.x, bgAngelElectrified.position.y, bgAngelElectrified.position.z + 10);
		
		GetComponent<SpriteAnimateAngel>().StartCoroutine("SpriteAnimateBurntAngel");
		GetComponent<SpriteAnimateAngel>().StartCoroutine("SpriteAnimateAngelFire");
		
		yield return new WaitForSeconds(0.8f);
		
		
		bgAngelElectrified.renderer.enabled = false;
		
		GetComponent<SpriteAnimateAngel>().SetAngelOpacity(gameObject, 1f);
		
		rigidbody.isKinematic = false;
		
		float yForce = (Random.value + 1) * 50 + 100;
		StartCoroutine(angelFlyAnimation(new Vector3(Time.deltaTime*350, yForce, 0f), false, 1f));
		
	}
	
	/// <summary>
	/// Starts the burnt sequence, which ends with the angel's only flight.
	/// </summary>
	public void launchAnimationBurntAngel(){
		StartCoroutine(angelBurntAnimation());
	}
}

using UnityEngine;


//
// Class Name: ZaltevikStarScript.
// Description: A star of a level. Its lens flare pulses, and a contact that checkStarCollision
// accepts takes it: the top star lights, the count goes up, its sound plays and it goes away.
//
public class ZaltevikStarScript : MonoBehaviour {


	//
	// Public Properties
	//
	
	/// <summary>
	/// When true every star plays star_1; otherwise the n-th star of the level plays star_n.
	/// </summary>
	public bool useOneStarSound = false;
	
	
	//
	// Private Properties
	//
	private LensFlare mLensFlare;
	private float minLensBrightness = 0.0f;
	private float maxLensBrightness = 1.0f;
	
	// Seconds from the minimum to the maximum brightness.
	private const float LENS_PULSE_DURATION = 1.0f;
	
	
	
	//
	// Public Functions
	//
	
	/**
	 * Called on Start, once the lens flare is found.
	 * ex:	setLensFlareColor(Color.cyan); setMinLensBrightness(.5f); setMaxLensBrightness(.8f);
	 */
	public virtual void initLensFlare() {
	}
	
	/**
	 * Says whether the collider takes the star.
	 */
	public virtual bool checkStarCollision(Collider _other) {
		return true;
	}
	
	
	//
	// Set properties functions
	//
	protected void setLensFlareColor(Color _color) {
		mLensFlare.color = _color;
	}
	
	protected void setMinLensBrightness(float _brightness) {
		minLensBrightness = _brightness;
	}
	
	protected void setMaxLensBrightness(float _brightness) {
		maxLensBrightness = _brightness;
	}
	
	
	//
	// Private Functions
	//
    #region MonoBehiavour Functions
	
	void Start() {
		mLensFlare = GetComponent<LensFlare>();
		initLensFlare();
		mLensFlare.brightness = minLensBrightness;
	}
	
	void Update() {
		// Game time, so the pulse stops while the game is paused.
		mLensFlare.brightness = Mathf.Lerp(minLensBrightness, maxLensBrightness, Mathf.PingPong(Time.time, LENS_PULSE_DURATION) / LENS_PULSE_DURATION);
	}
	
	void OnTriggerEnter(Collider _other) {
		if (!checkStarCollision(_other)) {
			return;
		}
		
		// The top star at index NB_STAR_TAKEN lights, so this comes before the count goes up.
		ZaltevikGameManager.instance.GetComponent<ZaltevikGameGUIManager>().StartUpdateStarTexture();
		ZaltevikGameManager.NB_STAR_TAKEN++;
		
		// Play sound.
		if (useOneStarSound) {
			ZaltevikAudioManager.instance.PlaySound("star_1", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
		}
		else {
			ZaltevikAudioManager.instance.PlaySound("star_" + ZaltevikGameManager.NB_STAR_TAKEN, ZaltevikAudioManager.SOUND_TYPE.NORMAL);
		}
		
		// The star goes away, so it counts once.
		Destroy(gameObject);
	}
    #endregion
}

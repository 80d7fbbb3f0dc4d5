/*
 * Keeps a single persistent UI object that picks a GUI skin, computes a letterboxed virtual screen
 * of fixed aspect ratio and draws a full-screen black fader. At start it fades the fader out and
 * notifies the platform wrapper; scene loads then fade in, load asynchronously, instantiate the
 * level prefab and fade out again. A resume overlay pauses sounds and the menu until its button is
 * pressed. The fader opacity and firstLaunch flag are shared between the coroutines and OnGUI,
 * which reads them every frame.
 */
using UnityEngine;
using System.Collections;
using zaltevik;

public class ZaltevikUIManager : MonoBehaviour {
    private static ZaltevikUIManager ui_Instance;
	private GUISkin mySkin = null;
	private string mLangage = null;
	public float realScreenRatio = 0f;

	[HideInInspector]
	public Rect virtualScreenRect = new Rect();
    public float virtualcreenRatio = 1.5f;
	public bool showVirtualScreenRect = false;

    public Texture2D resumeTexture = null;
    public ZaltevikGUIImageButton mIButtonResume = null;
    private bool showResumeButton = false;

    private float currentFaderOpacity = 1;
    private Texture2D faderImg = null;
    private Texture2D loadingImg = null;
    private Rect fullScreenRect;
    private bool firstLaunch = true;

	private Transform mCurrentLeveLGameObject = null;

	/// <summary>
	/// Static, so it survives scene loads; any UI manager woken after the first destroys itself.
	/// </summary>
	private static bool created = false;

	/// <summary>
	/// Unlike the menu, this creates a new GameObject with the component when none exists in the
	/// scene.
	/// </summary>
	public static ZaltevikUIManager instance
	{
		get
		{
			if (ui_Instance == null)
				{
					ui_Instance = FindObjectOfType(typeof(ZaltevikUIManager)) as ZaltevikUIManager;
					if (ui_Instance == null)
					{
						ZaltevikUtil.showLog("Could not locate an ZaltevikUIManager object. Creating one...");
						GameObject UIManager = new GameObject();
						UIManager.name = "UIManager";
						ui_Instance = UIManager.AddComponent(typeof(ZaltevikUIManager)) as ZaltevikUIManager;
					}
				}
			return ui_Instance;
		}
	}
    
	void Awake ()
    {
        if (!created)
        {
			GUISkin skinSmall = (GUISkin)Resources.Load("Small/GUISkin001Small", typeof(GUISkin));
			GUISkin skinMed = (GUISkin)Resources.Load("Medium/GUISkin001Medium", typeof(GUISkin));
			GUISkin skinLarge = (GUISkin)Resources.Load("Large/GUISkin001Large", typeof(GUISkin));
			
			DontDestroyOnLoad (transform.gameObject);
			created = true;
			
			// Skin by width: 960 px and up is large, 481 to 959 medium, 480 or less small.
			if (Screen.width >= 960)
			{
				mySkin = skinLarge;
			}
			else if (Screen.width > 480)
			{
				mySkin = skinMed;
			}
			else
			{
				mySkin = skinSmall;
			}

			realScreenRatio = (float)Screen.width / (float)Screen.height;
			
			// Letterboxes to the virtual ratio: a 1920x1080 display (ratio 1.78) gets a 1620 px
			// wide rectangle starting at x = 150; a narrower display gets bars top and bottom
			// instead.
			if (realScreenRatio > virtualcreenRatio)
			{
				float width = Screen.height * virtualcreenRatio;
				virtualScreenRect.Set((Screen.width - width) * 0.5f, 0, width, Screen.height);
			}
			else if (realScreenRatio < virtualcreenRatio)
			{
				float height = Screen.width / virtualcreenRatio;
				virtualScreenRect.Set(0, (Screen.height - height) * 0.5f, Screen.width, height);
			}
			else
			{
				virtualScreenRect.Set(0, 0, Screen.width, Screen.height);
			}

			mLangage = ZaltevikWrapper.getInstance().getLanguage();
				
			// Falls back to "eng" when the wrapper gives nothing usable or a code longer than
			// three characters.
			if (mLangage == null || mLangage == string.Empty || mLangage.Length > 3)
			{
				mLangage = "eng";
			}
			initLoadingElements();
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	public GUISkin getGUISkin()
	{
		return mySkin;
	}

	public string getLangage()
	{
		return mLangage;
	}

    public void showResume()
    {
        // Ignored until the first start-up fade has finished, so the overlay cannot appear during
        // launch.
        if (!firstLaunch)
        {
            ZaltevikGUIMenu.disableUpdateMenu = true;
            showResumeButton = true;
            currentFaderOpacity = 1;
            ZaltevikAudioManager.instance.PauseAllSounds();
        }
    }

    /// <summary>
    /// The fader starts fully opaque, so the scene is revealed only after the half-second wait and
    /// the 1.5 s fade-out.
    /// </summary>
    public IEnumerator Start()
    {
        if (resumeTexture == null)
        {
            resumeTexture = ZaltevikTextureManager.GetTexture("resume");
        }
        mIButtonResume = new ZaltevikGUIImageButton(false, null, new Vector2(0.15f, 0.4f), 0.7f, resumeTexture, null, new ZaltevikGUIImageButton.buttonPressedCB(onResumeButtonPressed));
        yield return StartCoroutine(ZaltevikUtil.WaitForSecRealtime(0.5f));
        yield return StartCoroutine(FadeOut(1.5f));
        ZaltevikWrapper.getInstance().onUnityGameStarted();        
        if (firstLaunch) firstLaunch = false;
    }

    void initLoadingElements()
    {
        // A single black pixel stretched over the screen by DrawTexture; alpha comes from
        // GUI.color in OnGUI.
        faderImg = new Texture2D(1, 1);
        Color[] pixels = faderImg.GetPixels();
        for (int i = 0; i < pixels.Length; ++i)
        {
            pixels[i] = Color.black;
        }
        faderImg.SetPixels(pixels);
        faderImg.Apply();
        loadingImg = ZaltevikTextureManager.GetTexture("sprite_loading");
        fullScreenRect = new Rect(0, 0, Screen.width, Screen.height);
    }

    public Rect getFullScreenRect()
    {
        return fullScreenRect;
    }

    IEnumerator FadeIn(float duration)
    {
        yield return StartCoroutine(FadeInOut(1, duration));
    }

    IEnumerator FadeOut(float duration)
    {
        yield return StartCoroutine(FadeInOut(0, duration));
    }

    IEnumerator FadeInOut(float targetVal, float duration)
    {
        float currentOpacity = currentFaderOpacity;
        float startTime = Time.realtimeSinceStartup;
        float inverseDuration = 1 / duration;
        // Uses real time, so fades run at the same speed whatever Time.timeScale is.
        while (Time.realtimeSinceStartup - startTime < duration)
        {
            currentFaderOpacity = Mathf.SmoothStep(currentOpacity, targetVal, (Time.realtimeSinceStartup - startTime) * inverseDuration);
            yield return null;
        }
        // Sets the exact target, since the loop ends before the interpolation parameter reaches 1.
        currentFaderOpacity = targetVal;
    }

    public void startLoadScene(string _level)
    {
        StartCoroutine(LoadScene(_level));
    }

    IEnumerator LoadScene(string _level)
    {
        // Only starts when the fader is fully clear, so a request during a fade or another load
        // does nothing.
        if (currentFaderOpacity == 0)
        {
            ZaltevikAudioManager.instance.DestroySoundFromName("ambiance_loop");
            ZaltevikAudioManager.instance.DestroySoundFromName("ambiance_loop_2");
            ZaltevikAudioManager.instance.DestroySoundFromName("intro_loop");
            yield return StartCoroutine(FadeIn(0.5f));
            yield return Application.LoadLevelAsync(_level);
            // Scenes whose name contains "World" also get the level prefab for the current world
            // and level from the game manager.
            if (_level.Contains("World"))
            {
                loadLevel(ZaltevikGameManager.CURRENT_WORLD, ZaltevikGameManager.CURRENT_LEVEL);
            }
            Resources.UnloadUnusedAssets();
            yield return StartCoroutine(FadeOut(0.5f));
        }
    }

    public void loadLevel(int iWorld, int iLevel)
    {
		ZaltevikGameGUIManager.isGameLoading = true;
		if (mCurrentLeveLGameObject != null) Object.Destroy(mCurrentLeveLGameObject.gameObject);
		// Loads a prefab from a Resources path such as "Levels/World2Level5"; the previous level
		// object is destroyed first so only one is live.
		Transform levelGameObject = (Transform) Resources.Load("Levels/World" + iWorld + "Level" + iLevel, typeof(Transform));
        mCurrentLeveLGameObject = (Transform) Instantiate(levelGameObject, Vector3.zero, Quaternion.identity);
		ZaltevikGameGUIManager.isGameLoading = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (showResumeButton) mIButtonResume.processTouch();
    }

    //OnGUI is called for rendering and handling GUI events
    public void OnGUI()
    {
		// Depth 0 draws over the menu's depth 10.
		GUI.depth = 0;

		if (showVirtualScreenRect)
		{
			GUI.Button(virtualScreenRect, string.Empty);
		}

        if (currentFaderOpacity > 0)
        {
            Color oldColor = GUI.color;
            // While the resume overlay shows, the fader stays at 0.75 alpha regardless of the fade
            // value.
            oldColor.a = showResumeButton ? 0.75f : currentFaderOpacity;
            GUI.color = oldColor;
            GUI.DrawTexture(fullScreenRect, faderImg);
            // The loading image appears only during later fades, never the launch fade or the
            // resume overlay.
            if (!showResumeButton && !firstLaunch) GUI.DrawTexture(fullScreenRect, loadingImg, ScaleMode.ScaleAndCrop);
            oldColor.a = 1;
            GUI.color = oldColor;
        }


        if (showResumeButton) mIButtonResume.draw();
	}

    public void onResumeButtonPressed(object _command)
    {
        showResumeButton = false;
		ZaltevikGUIMenu.disableUpdateMenu = false;
        // Clears the fader at once, which also lets LoadScene run again.
        currentFaderOpacity = 0;
        ZaltevikAudioManager.instance.UnPauseAllSounds();
    }
}

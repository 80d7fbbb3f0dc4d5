using UnityEngine;
using zaltevik;


//
// Class Name: ZaltevikMenuCenter.
// Description: This class is used for to have UI.
//
public class ZaltevikMenuCenter : ZaltevikGUIMenuScreen {


	//
	// Public Properties
	//
	public static string screenName = null;
	
	
	//
	// Private Properties
	//
	private ZaltevikGUIImageButton mIButtonFacebook;
	private ZaltevikGUIImageButton mIButtonTwitter;
	private ZaltevikGUIImageButton mIButtonSound;
	private ZaltevikGUIImageButton mIButtonMusic;
	private ZaltevikGUIImageButton mIButtonMoreGames;
	private ZaltevikGUIImageButton mIButtonNoMoreAds;
	
	// Button sound properties
	private Texture2D textureButtonSound;
	private Texture2D textureButtonSoundPressed;
	private Texture2D textureButtonSoundDisabled;
	private Texture2D textureButtonSoundDisabledPressed;
	
	// Button music properties
	private Texture2D textureButtonMusic;
	private Texture2D textureButtonMusicPressed;
	private Texture2D textureButtonMusicDisabled;
	private Texture2D textureButtonMusicDisabledPressed;
	
	// Position
	private Vector2 positionSound;
	private Vector2 positionMusic;
	
	// Size
	private float sizeSound;
	private float sizeMusic;

    // Facebook / Twitter
    private Texture2D textureSocialShare;
    private Texture2D textureSocialFacebook;
    private Texture2D textureSocialFacebookPressed;
    private Texture2D textureSocialTwitter;
    private Texture2D textureSocialTwitterPressed;
    
    //Position
    private Vector2 positionSocialShare;
    private Vector2 positionSocialFacebook;
    private Vector2 positionSocialTwitter;
    
    //Size
    private float sizeSocialShare;
    private float sizeSocialFacebook;
    private float sizeSocialTwitter;

    // MoreGames / NoMoreAds
    private Texture2D textureMoreGames;
    private Texture2D textureMoreGamesPressed;
    private Texture2D textureNoMoreAds;
    private Texture2D textureNoMoreAdsPressed;
    
    //Position
    private Vector2 positionNoMoreAds;
    
    //Size
    private float sizeNoMoreAds;

    // Usage
    protected bool useNoMoreAds = true;
	
	
	
	//
	// Public Functions
	//
	public override void preDefineScreen() {
		// The runtime type name is used, so a subclass registers under its own name. Menu jumps
		// use this name as the source screen.
		screenName = GetType().ToString();
		
        // Set the screen position.
		setScreenPosition(0.0f, 0.0f);
		
		// Set this as current screen.
		ZaltevikGUIMenu.instance.setCurrentScreen(this);
	}

    
    //
	// Set properties functions
	// 
	
	/**
	 * Default call is in Center menu inside Init function
	 * Set Sound and Music texture, also the pressed ones
	 * You can use the old functions by calling it from each instance and using it as super. 
	 * ex:	setTextureSoundButtons("default_btn_sound", "default_btn_sound_pressed", "default_btn_sound_disabled", "default_btn_sound_disabled_pressed", "default_btn_music", "default_btn_music_pressed", "default_btn_music_disabled", "default_btn_music_disabled_pressed");
            super.setTextureSoundButtons("default_btn_sound", "default_btn_sound_pressed", "default_btn_sound_disabled", "default_btn_sound_disabled_pressed", "default_btn_music", "default_btn_music_pressed", "default_btn_music_disabled", "default_btn_music_disabled_pressed");
     */
	protected virtual void setTextureSoundButtons(string _sound, string _soundPressed, string _soundDisabled, string _soundDisabledPressed, string _music, string _musicPressed, string _musicDisabled, string _musicDisabledPressed) {
		textureButtonSound = ZaltevikTextureManager.GetTexture(_sound);
		textureButtonSoundPressed = ZaltevikTextureManager.GetTexture(_soundPressed);
		textureButtonSoundDisabled = ZaltevikTextureManager.GetTexture(_soundDisabled);
		textureButtonSoundDisabledPressed = ZaltevikTextureManager.GetTexture(_soundDisabledPressed);
		
		textureButtonMusic = ZaltevikTextureManager.GetTexture(_music);
		textureButtonMusicPressed = ZaltevikTextureManager.GetTexture(_musicPressed);
		textureButtonMusicDisabled = ZaltevikTextureManager.GetTexture(_musicDisabled);
		textureButtonMusicDisabledPressed = ZaltevikTextureManager.GetTexture(_musicDisabledPressed);
	}

	/**
	 * Default call is in Center menu inside Init function
	 * Set Sound and Music position
	 * You can use the old functions by calling it from each instance and using it as super. 
	 * ex:	setPositionSounds(new Vector2(0.4f, 0.3f), new Vector2(0.53f, 0.3f));
            super.setPositionSounds(new Vector2(0.4f, 0.3f), new Vector2(0.53f, 0.3f));
     */
	protected virtual void setPositionSounds(Vector2 _sound, Vector2 _music) {
		positionSound = _sound;
		positionMusic = _music;
	}

	/**
	 * Default call is in Center menu inside Init function
	 * Set Sound and Music size
	 * You can use the old functions by calling it from each instance and using it as super. 
	 * ex:	setSizeSounds(0.4f, 0.3f);
            super.setSizeSounds(0.4f, 0.3f);
     */
	protected virtual void setSizeSounds(float _sound, float _music) {
		sizeSound = _sound;
		sizeMusic = _music;
	}

    
    //
	// Facebook/Twitter
	//
	
	/**
	 * Default call is in Center menu inside Init function
	 * Set social textures for Share, Facebook, FacebookPressed, Twitter and TwittePressed
	 * You can use the old functions by calling it from each instance and using it as super. 
	 * ex:	super.setTextureSocialButtons("default_img_share", "default_btn_facebook", "default_btn_facebook_pressed", "default_btn_twitter", "default_btn_twitter_pressed");
     */
    protected virtual void setTextureSocialButtons(string _share, string _facebook, string _facebookPressed, string _twitter, string _twitterPressed) {
        // The share texture name is accepted but not loaded here. textureSocialShare keeps its
        // default from preInitScreen.
        textureSocialFacebook = ZaltevikTextureManager.GetTexture(_facebook);
        textureSocialFacebookPressed = ZaltevikTextureManager.GetTexture(_facebookPressed);
        textureSocialTwitter = ZaltevikTextureManager.GetTexture(_twitter);
        textureSocialTwitterPressed = ZaltevikTextureManager.GetTexture(_twitterPressed);
    }

    /**
	 * Default call is in Center menu inside Init function
	 * Set social position for Share, Facebook and Twitter
	 * You can use the old functions by calling it from each instance and using it as super. 
	 * ex:	setPositionSocialButtons(new Vector2(0.3f, 0.3f), new Vector2(0.2f, 0.3f), new Vector2(0.4f, 0.3f));
            super.setPositionSocialButtons(new Vector2(0.3f, 0.3f), new Vector2(0.2f, 0.3f), new Vector2(0.4f, 0.3f));
     */
    protected virtual void setPositionSocialButtons(Vector2 _share, Vector2 _facebook, Vector2 _twitter) {
        // The share position is accepted but not stored, so only the Facebook and Twitter
        // positions apply.
        positionSocialFacebook = _facebook;
        positionSocialTwitter = _twitter;
    }

	/**
	 * Default call is in Center menu inside Init function
	 * Set social size for Share, Facebook and Twitter
	 * You can use the old functions by calling it from each instance and using it as super. 
	 * ex:	super.setSizeSocialButtons(0.4f, 0.3f, 0.2f);
     */
    protected virtual void setSizeSocialButtons(float _share, float _facebook, float _twitter) {
        // The share size is accepted but not stored.
        sizeSocialFacebook = _facebook;
        sizeSocialTwitter = _twitter;
    }
    
    //
    // More Games
    //
    
	/**
	 * Default call is in Center menu inside Init function
	 * Set more games textures
	 * You can use the old functions by calling it from each instance and using it as super. 
	 * ex:	super.setMoreGamesTexture("default_btn_more_games", "default_btn_more_games_pressed");
     */
    protected virtual void setMoreGamesTexture(string _moreGames, string _moreGamesPressed) {
        textureMoreGames = ZaltevikTextureManager.GetTexture(_moreGames);
        textureMoreGamesPressed = ZaltevikTextureManager.GetTexture(_moreGamesPressed);
    }

	/**
	 * Default call is in Center menu inside Init function
	 * Set no more ads textures
	 * You can use the old functions by calling it from each instance and using it as super. 
	 * ex:	super.setNoMoreAdsTexture("default_btn_no_more_ads", "default_btn_no_more_ads_pressed");
     */
    protected virtual void setNoMoreAdsTexture(string _noMoreAds, string _noMoreAdsPressed) {
        textureNoMoreAds = ZaltevikTextureManager.GetTexture(_noMoreAds);
        textureNoMoreAdsPressed = ZaltevikTextureManager.GetTexture(_noMoreAdsPressed);
    }
    
	/**
	 * Default call is in Center menu inside Init function
	 * Set no more ads position
	 * You can use the old functions by calling it from each instance and using it as super. 
	 * ex:	super.setPositionNoMoreAds(new Vector2(0.2f, -0.06f));
     */
    protected virtual void setPositionNoMoreAds(Vector2 _positionNoMoreAds) {
        positionNoMoreAds = _positionNoMoreAds;
    }

	/**
	 * Default call is in Center menu inside Init function
	 * Set no more ads size
	 * You can use the old functions by calling it from each instance and using it as super. 
	 * ex:	super.setSizeNoMoreAds(0.2f);
     */
    protected virtual void setSizeNoMoreAds(float _sizeNoMoreAds) {
        sizeNoMoreAds = _sizeNoMoreAds;
    }


	public override void preInitScreen() {
		// Set default textures.
		if (textureButtonSound == null) {
			textureButtonSound = ZaltevikTextureManager.GetTexture("default_btn_sound");
		}
		if (textureButtonSoundDisabled == null) {
			textureButtonSoundDisabled = ZaltevikTextureManager.GetTexture("default_btn_sound_disabled");
		}
		if (textureButtonMusic == null) {
			textureButtonMusic = ZaltevikTextureManager.GetTexture("default_btn_music");
		}
		if (textureButtonMusicDisabled == null) {
			textureButtonMusicDisabled = ZaltevikTextureManager.GetTexture("default_btn_music_disabled");
		}
        if (textureSocialShare == null)
        {
            textureSocialShare = ZaltevikTextureManager.GetTexture("default_img_share");
        }
        if (textureSocialFacebook == null) {
            textureSocialFacebook = ZaltevikTextureManager.GetTexture("default_btn_facebook");
        }
        if (textureSocialTwitter == null) {
            textureSocialTwitter = ZaltevikTextureManager.GetTexture("default_btn_twitter");
        }
        if (textureMoreGames == null) {
            textureMoreGames = ZaltevikTextureManager.GetTexture("default_btn_more_games");
        }
        if (textureNoMoreAds == null) {
            textureNoMoreAds = ZaltevikTextureManager.GetTexture("default_btn_no_more_ads");
        }
		
		// Init the Buttons.
        mIButtonFacebook = new ZaltevikGUIImageButton(false, null, this.positionSocialFacebook == Vector2.zero ? new Vector2(0.1f, 0.75f) : this.positionSocialFacebook, this.sizeSocialFacebook == 0.0f ? 0.08f : this.sizeSocialFacebook, textureSocialFacebook, textureSocialFacebookPressed, new ZaltevikGUIImageButton.buttonPressedCB(onFacebookButtonPressed));
        mIButtonTwitter = new ZaltevikGUIImageButton(false, null, this.positionSocialTwitter == Vector2.zero ? new Vector2(0.2f, 0.75f) : this.positionSocialTwitter, this.sizeSocialTwitter == 0.0f ? 0.08f : this.sizeSocialTwitter, textureSocialTwitter, textureSocialTwitterPressed, new ZaltevikGUIImageButton.buttonPressedCB(onTwitterButtonPressed));
        mIButtonSound = new ZaltevikGUIImageButton(false, null, this.positionSound == Vector2.zero ? new Vector2(0.76f, 0.05f) : this.positionSound, this.sizeSound == 0.0f ? 0.1f : this.sizeSound, textureButtonSound, textureButtonSoundPressed, new ZaltevikGUIImageButton.buttonPressedCB(onSoundButtonPressed));
        mIButtonMusic = new ZaltevikGUIImageButton(false, null, this.positionMusic == Vector2.zero ? new Vector2(0.865f, 0.05f) : this.positionMusic, this.sizeMusic == 0.0f ? 0.1f : this.sizeMusic, textureButtonMusic, textureButtonMusicPressed, new ZaltevikGUIImageButton.buttonPressedCB(onMusicButtonPressed));
        // The more-games button always uses a zero position and a size of 0.15, with no setter for
        // either.
        mIButtonMoreGames = new ZaltevikGUIImageButton(false, null, Vector2.zero, 0.15f, textureMoreGames, textureMoreGamesPressed, new ZaltevikGUIImageButton.buttonPressedCB(onMoreGamesPressed));
        // When useNoMoreAds is false the button is never created. Every later use is therefore
        // guarded by the same flag.
        if (useNoMoreAds == true) {
            mIButtonNoMoreAds = new ZaltevikGUIImageButton(false, null, this.positionNoMoreAds == Vector2.zero ? new Vector2(0.2f, -0.06f) : this.positionNoMoreAds, this.sizeNoMoreAds == 0.0f ? 0.6f : this.sizeNoMoreAds, textureNoMoreAds, textureNoMoreAdsPressed, new ZaltevikGUIImageButton.buttonPressedCB(onNoMoreAdsPressed));
        }
		// Update visible.
		if (useNoMoreAds == true && zaltevik.ZaltevikWrapper.getInstance().isBannerRemoved())
        {
            mIButtonNoMoreAds.setVisible(false);
        }
        
		// Check if we have jump to world or level here.
		if (ZaltevikMenuWorld.jumpToWorld) {
			// Jump to world screen.
			ZaltevikGUIMenu.instance.jumpToScreen(screenName, ZaltevikMenuWorld.screenName);
			ZaltevikMenuWorld.jumpToWorld = false;
		}
		else if (ZaltevikMenuLevel.jumpToLevel) {
			// Jump to level screen.
			ZaltevikGUIMenu.instance.jumpToScreen(screenName, ZaltevikMenuWorld.screenName);
			ZaltevikGUIMenu.instance.jumpToScreen(ZaltevikMenuWorld.screenName, ZaltevikMenuLevel.screenName);
            ZaltevikMenuLevel.jumpToLevel = false;
		}
		else if (MenuShop.jumpToShop) {
			// Jump to shop screen.
			ZaltevikGUIMenu.instance.jumpToScreen(screenName, MenuShop.screenName);
			MenuShop.jumpToShop = false;
		}
		else {
			// Move to world screen if we have return from level.
			StartCoroutine(ZaltevikGUIMenu.instance.initMoveToScreen(screenName, ZaltevikMenuWorld.screenName));
		}
		
		// UnPause the game in case we come back from LEVEL.
		ZaltevikPauseManager.instance.UnPauseGame();
		
        //Hide Ad waiting for platform / device
		ZaltevikAdManager.instance.HideAd();
		
		// Play sound.
		ZaltevikAudioManager.instance.PlaySound("intro_loop", ZaltevikAudioManager.SOUND_TYPE.LOOP);
		
        // Device details are sent once per install. The flag is written only after all eight
        // events are queued. Spaces are stripped or replaced so each value forms a single token in
        // the event name or label.
        if (PlayerPrefs.GetInt("PREF_FIRST_TIME_LAUNCH", 0) == 0) {
            //Track manufacturer
            ZaltevikAnalyticsManager.instance.TrackEvent("DeviceInfo", "Name_" + SystemInfo.deviceModel.Replace(" ", string.Empty), "A_" + Screen.width, 0);
            ZaltevikAnalyticsManager.instance.TrackEvent("DeviceInfo", "Name_" + SystemInfo.deviceModel.Replace(" ", string.Empty), "B_" + Screen.height, 0);
            ZaltevikAnalyticsManager.instance.TrackEvent("DeviceInfo", "Name_" + SystemInfo.deviceModel.Replace(" ", string.Empty), "C_" + zaltevik.ZaltevikWrapper.getInstance().getDeviceDisplayDensity().Replace(" ", "_"), 0);
            ZaltevikAnalyticsManager.instance.TrackEvent("DeviceInfo", "Name_" + SystemInfo.deviceModel.Replace(" ", string.Empty), "D_" + zaltevik.ZaltevikWrapper.getInstance().getDeviceDisplayLayoutSize().Replace(" ", "_"), 0);
            ZaltevikAnalyticsManager.instance.TrackEvent("DeviceInfo", "Name_" + SystemInfo.deviceModel.Replace(" ", string.Empty), "E_" + SystemInfo.processorType.Replace(" ", "_"), 0);
            ZaltevikAnalyticsManager.instance.TrackEvent("DeviceInfo", "Name_" + SystemInfo.deviceModel.Replace(" ", string.Empty), "F_" + SystemInfo.graphicsMemorySize, 0);
            ZaltevikAnalyticsManager.instance.TrackEvent("DeviceInfo", "Name_" + SystemInfo.deviceModel.Replace(" ", string.Empty), "G_" + SystemInfo.systemMemorySize, 0);
            ZaltevikAnalyticsManager.instance.TrackEvent("DeviceInfo", "Name_" + SystemInfo.deviceModel.Replace(" ", string.Empty), "H_Android_" + zaltevik.ZaltevikWrapper.getInstance().getAndroidVersion(), 0);
            PlayerPrefs.SetInt("PREF_FIRST_TIME_LAUNCH", 1);
        }
				
		// Update sound buttons.
		updateSoundButtonsState();
	}
	
	
	
	//
	// Private Functions
	//
	private void updateSoundButtonsState() {
		if (ZaltevikAudioManager.instance.isSoundEnabled()) {
			mIButtonSound.setTextures(textureButtonSound, textureButtonSoundPressed);
		}
		else {
			mIButtonSound.setTextures(textureButtonSoundDisabled, textureButtonSoundDisabledPressed);
		}
		
		if (ZaltevikAudioManager.instance.isMusicEnabled()) {
			mIButtonMusic.setTextures(textureButtonMusic, textureButtonMusicPressed);
		}
		else {
			mIButtonMusic.setTextures(textureButtonMusicDisabled, textureButtonMusicDisabledPressed);
		}
	}
	
	
	//
	// Events
	//
	protected void onAccountPressed(System.Object _command) {
        // Opening the account screen makes the app pause. The flag stops OnApplicationPause from
        // showing the resume screen for that pause; it is cleared when the app resumes.
        zaltevikAccountLaunched = true;
		// Play sound.
		ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
        
		// Launch account menu.
		zaltevik.ZaltevikWrapper.getInstance().launchZaltevikAccount();
	}
	
    private void onFacebookButtonPressed(System.Object _command)
    {
		// Play sound.
		ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.INTERRUPTABLE);
		
		ZaltevikSocialManager.instance.PostShare(ZaltevikSocialManager.SOCIAL_NETWORK.FACEBOOK);
    }

    private void onTwitterButtonPressed(System.Object _command)
    {
		// Play sound.
		ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
		
		ZaltevikSocialManager.instance.PostShare(ZaltevikSocialManager.SOCIAL_NETWORK.TWITTER);
    }

	/// <summary>
	/// The button textures are refreshed right after toggling, so the icon matches the new audio
	/// state.
	/// </summary>
	private void onSoundButtonPressed(System.Object _command) {
	    ZaltevikAudioManager.instance.onSoundButtonPressed();
		updateSoundButtonsState();
	}
	
	private void onMusicButtonPressed(System.Object _command) {
	    ZaltevikAudioManager.instance.onMusicButtonPressed();
		updateSoundButtonsState();
	}
	
	private void onMoreGamesPressed(System.Object _command) {
        zaltevik.ZaltevikWrapper.getInstance().launchZaltevikReferenceList();
	}

    private void onNoMoreAdsPressed(System.Object _command)
    {
        zaltevik.ZaltevikWrapper.getInstance().showPopupDisableBanner(ZaltevikUtil.GetFacebookURLImage(), ZaltevikSocialManager.instance.getLinkToShare(), ZaltevikConstants.DESCRIPTION, ZaltevikSocialManager.instance.getShareMessage(), ZaltevikSocialManager.instance.getShareMessage() + " " + ZaltevikSocialManager.instance.getLinkToShare() + "t");
    }
	
	//
	// Draw & Events methods
	//
	public override void postDrawScreen() {
        mIButtonFacebook.draw();
        mIButtonTwitter.draw();
        mIButtonSound.draw();
        mIButtonMusic.draw();
        // When market dependencies are disabled, the more-games and remove-ads buttons are neither
        // drawn nor touchable. Draw and touch handling must keep the same conditions.
        if (!zaltevik.ZaltevikWrapper.disableAndroidMarketDependencies) {
            mIButtonMoreGames.draw();
    		if (useNoMoreAds == true) {
                mIButtonNoMoreAds.draw();
            }
        }
	}
	
	public override void preProcessTouch() {
        mIButtonFacebook.processTouch();
        mIButtonTwitter.processTouch();
        mIButtonSound.processTouch();
        mIButtonMusic.processTouch();
        if (!zaltevik.ZaltevikWrapper.disableAndroidMarketDependencies) {
            mIButtonMoreGames.processTouch();
            if (useNoMoreAds == true) {
                mIButtonNoMoreAds.processTouch();
            }
        }
	}
    
    public static bool zaltevikAccountLaunched;

    /// <summary>
    /// Any pause of the app shows the resume screen unless it was caused by opening the account
    /// screen.
    /// </summary>
    void OnApplicationPause(bool _paused)
    {
        if (zaltevikAccountLaunched == false)
        {
            // Show the resume screen.
            ZaltevikUIManager.instance.showResume();
        }
        else if (!_paused)
        {
            zaltevikAccountLaunched = false;
        }
    }
}

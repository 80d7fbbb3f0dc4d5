// ZaltevikGameGUIManager is the main component that will manage the GUI of the game. It will create and display all required components like the game buttons, the pause panel, the popups and all
// animations within those panels. The main interface that will be called by the game engine is "start" and "update" (as in a MonoBehaviour script)
using UnityEngine;
using System.Collections;
using zaltevik;
using System.Collections.Generic;

public class ZaltevikGameGUIManager : MonoBehaviour
{
    public enum GAME_BUTTONS_ORIENTATION {
        HORIZONTAL,
        VERTICAL
    };
   
    private Vector2 nextPosition, homePosition, replayPosition, facebookPosition, twitterPosition, noMoreAdsPosition, homeLostPosition, replayLostPosition;
    private float nextSize, homeSize, replaySize, facebookSize, twitterSize;
    protected ZaltevikGUILabel mLabelCurrentLevel;
    protected ZaltevikGUIPanel mPanelPopupFail, mPanelPopupCongratulation, mPanelGameButtons, mPanelTopStars, mPanelPause;
    protected ZaltevikGUISprite[] mSpriteStarsCongratulation;
    public static bool isGameLoading = false;

    protected bool overridePopups = false, overrideGameButtons = false;
    
    protected Texture2D textureLevelStar, textureLevelStarDisabled;
    protected Vector2 positionStar, sizeStar;
    protected Texture2D texturePopupSpriteFailed, texturePopupSpriteCongratulation, texturePopupSpriteBackground;
    protected Vector2 positionPopupSpriteFailed, positionPopupSpriteCongratulation, positionPopupSpriteBackground;
    protected Texture2D textureSocialButtonFacebook, textureSocialButtonFacebookPressed, textureSocialButtonTwitter, textureSocialButtonTwitterPressed;
    protected Texture2D textureGameButtonPause, textureGameButtonPausePressed, textureGameButtonReplay, textureGameButtonReplayPressed;
    protected Texture2D texturePopupButtonHome, texturePopupButtonHomePressed, texturePopupButtonReplay, texturePopupButtonReplayPressed, texturePopupButtonNext, texturePopupButtonNextPressed;
    protected Texture2D texturePauseButtonResume, texturePauseButtonResumePressed, texturePauseButtonHome, texturePauseButtonHomePressed, texturePauseButtonReplay, texturePauseButtonReplayPressed, texturePauseButtonSkipLevel, texturePauseButtonSkipLevelPressed;
    protected Texture2D textureButtonSound, textureButtonSoundPressed, textureButtonSoundDisabled, textureButtonSoundDisabledPressed, textureButtonMusic, textureButtonMusicPressed, textureButtonMusicDisabled, textureButtonMusicDisabledPressed;

    // variables for popups
    private float popupSize = 0.8f, spritePopupSize = 0.67f, spritePopupCongratulationSize = 0.3f, spritePopupFailureSize = 0.3f;

    protected Texture2D textureNoMoreAds, textureNoMoreAdsPressed;

    private float pausePadding;
    private Vector2 gameStarPosition;
    private GAME_BUTTONS_ORIENTATION gameButtonsOrientation;
    public virtual void gameDefineTextures() {
        
    }
    
    public virtual void gamePreStart() {
        
    }
    
    public virtual void gamePostStart() {
        
    }
    
    public virtual void gameUpdate() {
        
    }
    
    public virtual void gameOnGUI() {
        
    }

    protected virtual void setTextureLevelStar(string _normal, string _disabled, Vector2 _positionStar, Vector2 _sizeStar) {
        textureLevelStar = ZaltevikTextureManager.GetTexture(_normal);
        textureLevelStarDisabled = ZaltevikTextureManager.GetTexture(_disabled);
        positionStar = _positionStar;
        sizeStar = _sizeStar;
    }

    protected virtual void setTexturePopupSprite(string _spritePopupFail, string _spritePopupCongratulation, string _spritePopupBackground) {
        texturePopupSpriteFailed = ZaltevikTextureManager.GetTexture(_spritePopupFail);
        texturePopupSpriteCongratulation = ZaltevikTextureManager.GetTexture(_spritePopupCongratulation);
        texturePopupSpriteBackground = _spritePopupBackground == null ? null : ZaltevikTextureManager.GetTexture(_spritePopupBackground);
    }
    
    protected virtual void setPositionPopupSprite(Vector2 _spritePopupFail, Vector2 _spritePopupCongratulation, Vector2 _spritePopupBackground) {
        positionPopupSpriteFailed = _spritePopupFail;
        positionPopupSpriteCongratulation = _spritePopupCongratulation;
        positionPopupSpriteBackground = _spritePopupBackground;
    }
    
    protected virtual void setTextureSocialButtons(string _facebookButton, string _facebookButtonPressed, string _twitterButton, string _twitterButtonPressed) {
        textureSocialButtonFacebook = ZaltevikTextureManager.GetTexture(_facebookButton);
        textureSocialButtonFacebookPressed = ZaltevikTextureManager.GetTexture(_facebookButtonPressed);
        textureSocialButtonTwitter = ZaltevikTextureManager.GetTexture(_twitterButton);
        textureSocialButtonTwitterPressed = ZaltevikTextureManager.GetTexture(_twitterButtonPressed);
    }

    protected virtual void setTextureGameButtons(string _pauseButton, string _pauseButtonPressed, string _replayButton, string _replayButtonPressed) {
        textureGameButtonPause = ZaltevikTextureManager.GetTexture(_pauseButton);
        textureGameButtonPausePressed = ZaltevikTextureManager.GetTexture(_pauseButtonPressed);
        textureGameButtonReplay = ZaltevikTextureManager.GetTexture(_replayButton);
        textureGameButtonReplayPressed = ZaltevikTextureManager.GetTexture(_replayButtonPressed);
    }
    
    protected virtual void setTexturePopupGameButtons(string _homeButton, string _homeButtonPressed, string _replayButton, string _replayButtonPressed, string _nextButton, string _nextButtonPressed) {
        texturePopupButtonHome = ZaltevikTextureManager.GetTexture(_homeButton);
        texturePopupButtonHomePressed = ZaltevikTextureManager.GetTexture(_homeButtonPressed);
        texturePopupButtonReplay = ZaltevikTextureManager.GetTexture(_replayButton);
        texturePopupButtonReplayPressed = ZaltevikTextureManager.GetTexture(_replayButtonPressed);
        texturePopupButtonNext = ZaltevikTextureManager.GetTexture(_nextButton);
        texturePopupButtonNextPressed = ZaltevikTextureManager.GetTexture(_nextButtonPressed);
    }
    
    protected virtual void setTexturePauseButtons(string _resumeButton, string _resumeButtonPressed, string _homeButton, string _homeButtonPressed, string _replayButton, string _replayButtonPressed, string _skipLevelButton, string _skipLevelButtonPressed) {
        texturePauseButtonResume = ZaltevikTextureManager.GetTexture(_resumeButton);
        texturePauseButtonResumePressed = ZaltevikTextureManager.GetTexture(_resumeButtonPressed);
        texturePauseButtonHome = ZaltevikTextureManager.GetTexture(_homeButton);
        texturePauseButtonHomePressed = ZaltevikTextureManager.GetTexture(_homeButtonPressed);
        texturePauseButtonReplay = ZaltevikTextureManager.GetTexture(_replayButton);
        texturePauseButtonReplayPressed = ZaltevikTextureManager.GetTexture(_replayButtonPressed);
        texturePauseButtonSkipLevel = ZaltevikTextureManager.GetTexture(_skipLevelButton);
        texturePauseButtonSkipLevelPressed = ZaltevikTextureManager.GetTexture(_skipLevelButtonPressed);
    }
    
    protected virtual void setTextureButtonSounds(string _sound, string _soundPressed, string _soundDisabled, string _soundDisabledPressed , string _music, string _musicPressed, string _musicDisabled, string _musicDisabledPressed) {
        textureButtonSound = ZaltevikTextureManager.GetTexture(_sound);
        textureButtonSoundPressed = ZaltevikTextureManager.GetTexture(_soundPressed);
        textureButtonSoundDisabled = ZaltevikTextureManager.GetTexture(_soundDisabled);
        textureButtonSoundDisabledPressed = ZaltevikTextureManager.GetTexture(_soundDisabledPressed);
        textureButtonMusic = ZaltevikTextureManager.GetTexture(_music);
        textureButtonMusicPressed = ZaltevikTextureManager.GetTexture(_musicPressed);
        textureButtonMusicDisabled = ZaltevikTextureManager.GetTexture(_musicDisabled);
        textureButtonMusicDisabledPressed = ZaltevikTextureManager.GetTexture(_musicDisabledPressed);
    }
    
    protected void setPopupSize(float _popupSize) {
        popupSize = _popupSize;
    }

    protected void setSpritePopupSize(float _spritePopupSize, float _spritePopupCongratulationSize, float _spritePopupFailureSize) {
        this.spritePopupSize = _spritePopupSize;
        this.spritePopupCongratulationSize = _spritePopupCongratulationSize;
        this.spritePopupFailureSize = _spritePopupFailureSize;
    }
    
    protected void setPositionPopupElements(Vector2 _Next, Vector2 _Home, Vector2 _Replay, Vector2 _Facebook, Vector2 _Twitter, Vector2 _NoMoreAds) {
        nextPosition = _Next;
        homePosition = _Home;
        replayPosition = _Replay;
        facebookPosition = _Facebook;
        twitterPosition = _Twitter;
        noMoreAdsPosition = _NoMoreAds;
    }
    protected void setPositionPopupLoseElements(Vector2 _Home, Vector2 _Replay)
    {
        homeLostPosition = _Home;
        replayLostPosition = _Replay;
    }
    protected void setSizePopupElements(float _nextSize, float _homeSize, float _replaySize, float _facebookSize, float _twitterSize) {
        nextSize = _nextSize;
        homeSize = _homeSize;
        replaySize = _replaySize;
        facebookSize = _facebookSize;
        twitterSize = _twitterSize;
    }
    
    protected virtual void setNoMoreAdsTexture(string _noMoreAds, string _noMoreAdsPressed) {
        textureNoMoreAds = ZaltevikTextureManager.GetTexture(_noMoreAds);
        textureNoMoreAdsPressed = ZaltevikTextureManager.GetTexture(_noMoreAdsPressed);
    }

    public void setPausePadding(float _pausePadding) {
        pausePadding = _pausePadding;
    }
    
    protected void setGameStarPosition(Vector2 _gameStarPosition) {
        gameStarPosition = _gameStarPosition;
    }
    
    protected virtual void setGameButtonsOrientation(GAME_BUTTONS_ORIENTATION _gameButtonsOrientation) {
        gameButtonsOrientation = _gameButtonsOrientation;
    }

    /** Start function is the entry point of the GUI. This function should be called when a level (or the home screen) is displayed */
    private void Start() {
        gameDefineTextures();
        
        // default game buttons
        if(textureLevelStar == null) textureLevelStar = ZaltevikTextureManager.GetTexture("default_img_level_star");
        if(textureLevelStarDisabled == null) textureLevelStarDisabled = ZaltevikTextureManager.GetTexture("default_img_level_star_disabled");
        if(texturePopupSpriteFailed == null) texturePopupSpriteFailed = ZaltevikTextureManager.GetTexture("default_popup_img_sprite_mission_failed");
        if(texturePopupSpriteCongratulation == null) texturePopupSpriteCongratulation = ZaltevikTextureManager.GetTexture("default_popup_img_sprite_mission_congratulation");
        if(textureSocialButtonFacebook == null) textureSocialButtonFacebook = ZaltevikTextureManager.GetTexture("default_btn_facebook");
        if(textureSocialButtonTwitter == null) textureSocialButtonTwitter = ZaltevikTextureManager.GetTexture("default_btn_twitter");
        if(textureGameButtonPause == null) textureGameButtonPause = ZaltevikTextureManager.GetTexture("default_popup_picto_pause");
        if(textureGameButtonReplay == null) textureGameButtonReplay = ZaltevikTextureManager.GetTexture("default_popup_picto_replay");
        if(texturePopupButtonHome == null) texturePopupButtonHome = ZaltevikTextureManager.GetTexture("default_popup_picto_home");
        if(texturePopupButtonReplay == null) texturePopupButtonReplay = ZaltevikTextureManager.GetTexture("default_popup_picto_replay");
        if(texturePopupButtonNext == null) texturePopupButtonNext = ZaltevikTextureManager.GetTexture("default_popup_picto_next");
        if(texturePauseButtonResume == null) texturePauseButtonResume = ZaltevikTextureManager.GetTexture("default_btn_pause_resume");
        if(texturePauseButtonHome == null) texturePauseButtonHome = ZaltevikTextureManager.GetTexture("default_btn_pause_menu");
        if(texturePauseButtonReplay == null) texturePauseButtonReplay = ZaltevikTextureManager.GetTexture("default_btn_pause_replay");
        if(texturePauseButtonSkipLevel == null) texturePauseButtonSkipLevel = ZaltevikTextureManager.GetTexture("default_btn_pause_skip_level");
        if(textureButtonSound == null) textureButtonSound = ZaltevikTextureManager.GetTexture("default_btn_sound");
        if(textureButtonSoundDisabled == null) textureButtonSoundDisabled = ZaltevikTextureManager.GetTexture("default_btn_sound_disabled");
        if(textureButtonMusic == null) textureButtonMusic = ZaltevikTextureManager.GetTexture("default_btn_music");
        if(textureButtonMusicDisabled == null) textureButtonMusicDisabled = ZaltevikTextureManager.GetTexture("default_btn_music_disabled");
        
        if(textureNoMoreAds == null) textureNoMoreAds = ZaltevikTextureManager.GetTexture("default_btn_no_more_ads");
        
        
        mPanelPopupFail = new ZaltevikGUIPanel(true, new Vector2((1 - popupSize) / 2, (1 - popupSize) / 2), new Vector2(popupSize, popupSize));
        mPanelPopupCongratulation = new ZaltevikGUIPanel(true, new Vector2((1 - popupSize) / 2, (1 - popupSize) / 2), new Vector2(popupSize, popupSize));

        gamePreStart();
        
        // popups (defeat / victory)
        if(!overridePopups) {
            if(!ZaltevikWrapper.disableAndroidMarketDependencies && !ZaltevikWrapper.getInstance().isBannerRemoved()) {
                ZaltevikGUIImageButton zaltevikNoMoreAds =  new ZaltevikGUIImageButton(true, mPanelPopupFail, noMoreAdsPosition == Vector2.zero ? new Vector2(0.11f, 0.79f) : noMoreAdsPosition, 0.62f, textureNoMoreAds, textureNoMoreAdsPressed, onNoMoreAdsPressed);
                zaltevikNoMoreAds.setTouchableRect(0.1f, 0.0f, 0.8f, 1.0f);
            }

            if(texturePopupSpriteBackground != null)  {
                new ZaltevikGUISprite(true, mPanelPopupFail, positionPopupSpriteBackground == Vector2.zero ? new Vector2(0.17f, 0.0f) : positionPopupSpriteBackground, spritePopupSize == 0 ? 0.67f : spritePopupSize, texturePopupSpriteBackground);
            }

            new ZaltevikGUISprite(true, mPanelPopupFail, positionPopupSpriteFailed == Vector2.zero ? new Vector2(0.17f, 0.0f) : positionPopupSpriteFailed, spritePopupFailureSize == 0 ? spritePopupSize : spritePopupFailureSize, texturePopupSpriteFailed);
            ZaltevikGUIImageButton zaltevikPopupButtonHome = new ZaltevikGUIImageButton(true, mPanelPopupFail, homeLostPosition == Vector2.zero ? (homePosition==Vector2.zero?new Vector2(0.65f, 0.61f) : homePosition) : homeLostPosition, homeSize == 0 ? 0.12f : homeSize, texturePopupButtonHome, texturePopupButtonHomePressed, onHomeButtonPressed);
            ZaltevikGUIImageButton zaltevikPopupButtonReplay = new ZaltevikGUIImageButton(true, mPanelPopupFail, replayLostPosition == Vector2.zero ? (replayPosition==Vector2.zero?new Vector2(0.6f, 0.8f):replayPosition) : replayLostPosition, replaySize == 0 ? 0.12f : replaySize, texturePopupButtonReplay, texturePopupButtonReplayPressed, onReplayButtonPressed);
            new ZaltevikGUIImageButton(true, mPanelPopupFail, facebookPosition == Vector2.zero ? new Vector2(0.12f, 0.6f) : facebookPosition, facebookSize == 0 ? 0.1f : facebookSize, textureSocialButtonFacebook, textureSocialButtonFacebookPressed, onFacebookButtonPressed);
            new ZaltevikGUIImageButton(true, mPanelPopupFail, twitterPosition == Vector2.zero ? new Vector2(0.12f, 0.75f) : twitterPosition, twitterSize == 0 ? 0.1f : twitterSize, textureSocialButtonTwitter, textureSocialButtonTwitterPressed, onTwitterButtonPressed);
            zaltevikPopupButtonReplay.setTouchableRect(0f, 0.02f, 1.0f, 0.96f);
            zaltevikPopupButtonHome.setTouchableRect(0f, 0.02f, 1.0f, 0.96f);

        }
        mPanelPopupFail.setOutside(ZaltevikGUIWidget.DIRECTION.TOP);
        if(!overridePopups) {
            if(!ZaltevikWrapper.disableAndroidMarketDependencies && !ZaltevikWrapper.getInstance().isBannerRemoved()) {
                ZaltevikGUIImageButton zaltevikNoMoreAds =  new ZaltevikGUIImageButton(true, mPanelPopupCongratulation, noMoreAdsPosition == Vector2.zero ? new Vector2(0.11f, 0.79f) : noMoreAdsPosition, 0.62f, textureNoMoreAds, textureNoMoreAdsPressed, onNoMoreAdsPressed);
                zaltevikNoMoreAds.setTouchableRect(0.1f, 0.0f, 0.8f, 1.0f);
            }
            // popup with victory animation
            if(texturePopupSpriteBackground != null)  {
                new ZaltevikGUISprite(true, mPanelPopupCongratulation, positionPopupSpriteBackground == Vector2.zero ? new Vector2(0.17f, 0.0f) : positionPopupSpriteBackground, spritePopupSize == 0 ? 0.67f : spritePopupSize, texturePopupSpriteBackground);
            }
            new ZaltevikGUISprite(true, mPanelPopupCongratulation, positionPopupSpriteCongratulation == Vector2.zero ? new Vector2(0.17f, 0.0f) : positionPopupSpriteCongratulation, spritePopupCongratulationSize == 0 ? spritePopupSize : spritePopupCongratulationSize, texturePopupSpriteCongratulation);
            ZaltevikGUIImageButton zaltevikPopupButtonNext = new ZaltevikGUIImageButton(true, mPanelPopupCongratulation, nextPosition == Vector2.zero ?  new Vector2(0.69f, 0.44f) : nextPosition, nextSize == 0 ? 0.12f : nextSize, texturePopupButtonNext, texturePopupButtonNextPressed, onPopupNextButtonPressed);
            ZaltevikGUIImageButton zaltevikPopupButtonReplay = new ZaltevikGUIImageButton(true, mPanelPopupCongratulation, replayPosition == Vector2.zero ? new Vector2(0.65f, 0.62f) : replayPosition, replaySize == 0 ? 0.12f : replaySize, texturePopupButtonReplay, texturePopupButtonReplayPressed, onReplayButtonPressed);
            ZaltevikGUIImageButton zaltevikPopupButtonHome = new ZaltevikGUIImageButton(true, mPanelPopupCongratulation, homePosition == Vector2.zero ? new Vector2(0.6f, 0.8f) : homePosition, homeSize == 0 ? 0.12f : homeSize, texturePopupButtonHome, texturePopupButtonHomePressed, onHomeButtonPressed);
            new ZaltevikGUIImageButton(true, mPanelPopupCongratulation, facebookPosition == Vector2.zero ? new Vector2(0.12f, 0.6f) : facebookPosition, facebookSize == 0 ? 0.1f : facebookSize, textureSocialButtonFacebook, textureSocialButtonFacebookPressed, onFacebookButtonPressed);
            new ZaltevikGUIImageButton(true, mPanelPopupCongratulation, twitterPosition == Vector2.zero ? new Vector2(0.12f, 0.75f) : twitterPosition, twitterSize == 0 ? 0.1f : twitterSize, textureSocialButtonTwitter, textureSocialButtonTwitterPressed, onTwitterButtonPressed);
            zaltevikPopupButtonNext.setTouchableRect(0f, 0.02f, 1.0f, 0.96f);
            zaltevikPopupButtonReplay.setTouchableRect(0f, 0.02f, 1.0f, 0.96f);
            zaltevikPopupButtonHome.setTouchableRect(0f, 0.02f, 1.0f, 0.96f);
            ZaltevikGUIPanel panelStars = new ZaltevikGUIPanel(true, mPanelPopupCongratulation, positionStar == Vector2.zero ? new Vector2(0.35f, 0.7f) : positionStar, sizeStar == Vector2.zero ? new Vector2(0.3f, 0.15f) :  sizeStar);
            Rect[] starsPositions = ZaltevikGUIUtil.RectQuadrillageInRect(panelStars.rect, 1, 3, 0.02f);
            mSpriteStarsCongratulation = new ZaltevikGUISprite[3];
            for(int i = 0; i < starsPositions.Length; i++) {
                mSpriteStarsCongratulation[i] = new ZaltevikGUISprite(true, mPanelPopupCongratulation, starsPositions[i], textureLevelStarDisabled);
                mSpriteStarsCongratulation[i].setOpacity(0);
            }
            
        }
        mPanelPopupCongratulation.setOutside(ZaltevikGUIWidget.DIRECTION.TOP);
        
        // display current level number
        mLabelCurrentLevel = new ZaltevikGUILabel(null, new Vector2(0f, 0.9f), new Vector2(0.28f, 0.1f), "WORLD " + ZaltevikGameManager.CURRENT_WORLD + " - LEVEL " + ZaltevikGameManager.CURRENT_LEVEL);
        
        // pause / replay
        if(!overrideGameButtons) {
            
            float widthGameButtons = 0.20f, heightGameButtons = 0.20f;
            float heightGameLevel = heightGameButtons;
            float width_PB = 0.5f, height_PB = 0f, width_RB = 0f, height_RB = 0f, width_S = 0.45f, height_S = 0.45f;
            
            // change dependind on orientation
            if(gameButtonsOrientation == GAME_BUTTONS_ORIENTATION.VERTICAL) {
                widthGameButtons = 0.08f;
                heightGameButtons = 0.30f;
                heightGameLevel *= 0.7f;
                
                width_PB = 0;
                height_PB = 0;
                width_RB = 0;
                height_RB = 0.5f;
                width_S = 1.0f;
                height_S = 1.0f;
            }
            
            mPanelGameButtons = new ZaltevikGUIPanel(false, null, new Vector2(1 - widthGameButtons - 0.01f, 0.03f), new Vector2(widthGameButtons, heightGameButtons));
            new ZaltevikGUIImageButton(true, mPanelGameButtons, new Vector2(width_RB, height_RB), height_S, textureGameButtonReplay, textureGameButtonReplayPressed, onReplayButtonPressed);
            new ZaltevikGUIImageButton(true, mPanelGameButtons, new Vector2(width_PB, height_PB), width_S, textureGameButtonPause, textureGameButtonPausePressed, onPauseButtonPressed);
            mPanelTopStars = new ZaltevikGUIPanel(false, null, gameStarPosition == Vector2.zero ? new Vector2(0.02f, 0.01f) : gameStarPosition, new Vector2(0.18f, heightGameLevel) );
            Rect[] gameStarsPositions = ZaltevikGUIUtil.RectQuadrillageInRect(mPanelTopStars.rect, 1, 3, 0f);
            for(int i = 0; i < gameStarsPositions.Length; i++) {
                new ZaltevikGUISprite(true, mPanelTopStars, gameStarsPositions[i], textureLevelStarDisabled);
            }
        }
        
        // pause panel
        Texture2D overlayTexture = new Texture2D(Screen.width, Screen.height);
        Color[] colors = overlayTexture.GetPixels();
        
        for(int i = 0; i < colors.Length; i++) {
            colors[i] = Color.black;
            colors[i].a = 0.75f;
        }
        overlayTexture.SetPixels(colors);
        overlayTexture.Apply();
        ZaltevikGUISprite zaltevikFullScreenBlackOverlay = new ZaltevikGUISprite(true, null, ZaltevikUIManager.instance.getFullScreenRect(), overlayTexture);
        
        mPanelPause = new ZaltevikGUIPanel(true, new Vector2(0.05f,0.15f), new Vector2(0.9f, 0.83f));
        mPanelPause.addChildren(zaltevikFullScreenBlackOverlay);
        Rect[] pauseButtonRects = ZaltevikGUIUtil.RectQuadrillageInRect(mPanelPause.rect, 5, 1, pausePadding);
        new ZaltevikGUIImageButton(false, mPanelPause, pauseButtonRects[0], texturePauseButtonResume, texturePauseButtonResumePressed, onPauseButtonPressed);
        new ZaltevikGUIImageButton(false, mPanelPause, pauseButtonRects[1], texturePauseButtonReplay, texturePauseButtonReplayPressed, onReplayButtonPressed);
        new ZaltevikGUIImageButton(false, mPanelPause, pauseButtonRects[2], texturePauseButtonSkipLevel, texturePauseButtonSkipLevelPressed, onSkipButtonPressed);
        new ZaltevikGUIImageButton(false, mPanelPause, pauseButtonRects[3], texturePauseButtonHome, texturePauseButtonHomePressed, onHomeButtonPressed);
        
        // sound and music buttons, their textures follow the current audio settings
        ZaltevikGUIImageButton zaltevikSoundButton = new ZaltevikGUIImageButton(true, mPanelPause, new Vector2(0.35f, 0.8f), 0.13f, textureButtonSound, textureButtonSoundPressed, onSoundButtonPressed);
        ZaltevikGUIImageButton zaltevikMusicButton = new ZaltevikGUIImageButton(true, mPanelPause, new Vector2(0.525f, 0.8f), 0.13f, textureButtonMusic, textureButtonMusicPressed, onMusicButtonPressed);
        zaltevikSoundButton.setTouchableRect(0.0f, 0.0f, 1.0f, 1.0f);
        zaltevikMusicButton.setTouchableRect(0.0f, 0.0f, 1.0f, 1.0f);
        updateSoundButtonsState();

        mPanelPause.setVisible(false);
        gamePostStart();
    }

    /**
    * This function refreshes the GUI when loading finishes.
    */
    public void refreshGameGUIManagerAfterLoading() {
        // pause mode
        if(ZaltevikPauseManager.isPaused) {
            ZaltevikGameManager.instance.GetComponent<ZaltevikGameGUIManager>().onPauseButtonPressed(null);
        }
        ResetStarTexture();
        for(int i = 0; i < mSpriteStarsCongratulation.Length; i++) {
            mSpriteStarsCongratulation[i].setOpacity(0);
            mSpriteStarsCongratulation[i].setTexture(textureLevelStarDisabled);
        }

        // reset screens position
        mPanelGameButtons.setVisible(true);
        mPanelTopStars.setVisible(true);
        StartCoroutine(mPanelGameButtons.MoveBackInside(2.5f, null, 0.0f, ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
        StartCoroutine(mPanelTopStars.MoveBackInside(2.5f, null, 0.0f, ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
        StartCoroutine(mPanelPopupCongratulation.MoveOutside(ZaltevikGUIWidget.DIRECTION.TOP, 0.5f, null, ZaltevikGUIWidget.INTERPOLATOR.LINEAR));
        StartCoroutine(mPanelPopupFail.MoveOutside(ZaltevikGUIWidget.DIRECTION.TOP, 0.5f, null, ZaltevikGUIWidget.INTERPOLATOR.LINEAR));
        mLabelCurrentLevel.setText("WORLD " + ZaltevikGameManager.CURRENT_WORLD + " LEVEL " + ZaltevikGameManager.CURRENT_LEVEL);
    }

    protected void onFacebookButtonPressed(object _command) {
        ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
        if(ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.LOST) {
            ZaltevikSocialManager.instance.PostMessageLost(ZaltevikSocialManager.SOCIAL_NETWORK.FACEBOOK);
        } else {
            ZaltevikSocialManager.instance.PostMessageWin(ZaltevikSocialManager.SOCIAL_NETWORK.FACEBOOK);
        }
    }

    protected void onTwitterButtonPressed(object _command) {
        ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
        if(ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.LOST) {
            ZaltevikSocialManager.instance.PostMessageLost(ZaltevikSocialManager.SOCIAL_NETWORK.TWITTER);
        } else {
            ZaltevikSocialManager.instance.PostMessageWin(ZaltevikSocialManager.SOCIAL_NETWORK.TWITTER);
        }
    }
    
    protected void onSkipButtonPressed(object _cmd) {
        if(isGameLoading) {
            return;
        }
        isGameLoading = true;
        StopAllCoroutines();
        ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
        ZaltevikGameManager.instance.skipCurrentLevel();
    }
    
    protected void onReplayButtonPressed(object _cmd) {
        if(isGameLoading) {
            return;
        }
        isGameLoading = true;
        StopAllCoroutines();
        ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
        ZaltevikGameManager.instance.replayLevel();
    }
    
    protected void onHomeButtonPressed(object _cmd) {
        if(isGameLoading) {
            return;
        }
        isGameLoading = true;
        StopAllCoroutines();
        ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
        ZaltevikGameManager.instance.goToHomeScreen();
    }

    protected void onPopupNextButtonPressed(object _cmd) {
        if(isGameLoading) {
            return;
        }
        isGameLoading = true;
        StopAllCoroutines();
        ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
        ZaltevikGameManager.instance.goToNextLevel();
    }

    public void onPauseButtonPressed(object _cmd) {
        if(ZaltevikPauseManager.instance.enabled) {
            if(ZaltevikPauseManager.isPaused) {
                mPanelPause.setVisible(false);
                mPanelGameButtons.setVisible(true);
                ZaltevikGameManager.instance.onGameUnPaused();
                ZaltevikPauseManager.instance.UnPauseGame();
                
            }
            else {
                mPanelPause.setVisible(true);
                mPanelGameButtons.setVisible(false);
                ZaltevikGameManager.instance.onGamePaused();
                ZaltevikPauseManager.instance.PauseGame();
            }
        }
    }
    protected void onSoundButtonPressed(object _command) {
        ZaltevikAudioManager.instance.onSoundButtonPressed();
        updateSoundButtonsState();
    }
    
    protected void onMusicButtonPressed(object _command) {
        ZaltevikAudioManager.instance.onMusicButtonPressed();
        updateSoundButtonsState();
    }
    
    protected void onNoMoreAdsPressed(object _command) {
        ZaltevikWrapper.getInstance().showPopupDisableBanner(ZaltevikUtil.GetFacebookURLImage(), ZaltevikSocialManager.instance.getLinkToShare(), ZaltevikConstants.DESCRIPTION, ZaltevikSocialManager.instance.getShareMessage(), ZaltevikSocialManager.instance.getShareMessage());            
    }
    
    private void updateSoundButtonsState() {
        ZaltevikGUIImageButton zaltevikSoundButton = (ZaltevikGUIImageButton)mPanelPause.getChildren()[5];
        ZaltevikGUIImageButton zaltevikMusicButton = (ZaltevikGUIImageButton)mPanelPause.getChildren()[6];
        if(ZaltevikAudioManager.instance.isSoundEnabled()) {
            zaltevikSoundButton.setTextures(textureButtonSound, textureButtonSoundPressed);
        } else {
            zaltevikSoundButton.setTextures(textureButtonSoundDisabled, textureButtonSoundDisabledPressed);
        }
        if(ZaltevikAudioManager.instance.isMusicEnabled()) {
            zaltevikMusicButton.setTextures(textureButtonMusic, textureButtonMusicPressed);
        } else {
            zaltevikMusicButton.setTextures(textureButtonMusicDisabled, textureButtonMusicDisabledPressed);
        }
    }
    
    /** Update function - called every frame - processes the touches on the panels */
    private void Update() {
        mPanelGameButtons.processTouch();
        mPanelPopupCongratulation.processTouch();
        mPanelPopupFail.processTouch();
        mPanelPause.processTouch();

        gameUpdate();
    }

    /** start show result panel (win/lose) */
    public void StartShowPopup(float _timeToWaitBeforePopup) {
        switch(ZaltevikGameManager.gameState) {
            case ZaltevikGameManager.GAME_STATE.WON:
            case ZaltevikGameManager.GAME_STATE.WON_WORLD:
                for(int i = 0; i < ZaltevikGameManager.NB_STAR_TAKEN; i++) {
                    mSpriteStarsCongratulation[i].setTexture(textureLevelStar);
                }
                break;
        }
        StartCoroutine(StartShowPopupWithDelay(_timeToWaitBeforePopup));
    }
    
    private IEnumerator StartShowPopupWithDelay(float _timeToWaitBeforePopup)
    {
        ZaltevikAdManager.instance.GenerateAd();
        ZaltevikAdManager.instance.ShowAd();
        
        yield return new WaitForSeconds(_timeToWaitBeforePopup);
         

        #if UNITY_ANDROID
        if(!ZaltevikWrapper.disableAndroidMarketDependencies && ZaltevikGameManager.CURRENT_LEVEL % 8 == 0) {
            if(ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.WON || ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.WON_WORLD) {
                ZaltevikWrapper.getInstance().launchRatePopup();
            }
        }
        #endif

        ZaltevikAudioManager.instance.DestroySoundFromName("ambiance_loop");
        ZaltevikAudioManager.instance.DestroySoundFromName("ambiance_loop_2");
        StartCoroutine(mPanelGameButtons.MoveOutside(ZaltevikGUIWidget.DIRECTION.TOP, 2.5f, null, ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
        ZaltevikAnalyticsManager.instance.TrackEvent("HeavenHell", "L" + ZaltevikGameManager.NB_STAR_TAKEN +"Star", "L" + ZaltevikGameManager.CURRENT_LEVEL + "StarW" + ZaltevikGameManager.CURRENT_WORLD , 0);
        switch(ZaltevikGameManager.gameState) {
            case ZaltevikGameManager.GAME_STATE.WON:
            case ZaltevikGameManager.GAME_STATE.WON_WORLD:
                ZaltevikAnalyticsManager.instance.TrackEvent("HeavenHell", "LEndWin", "L" + ZaltevikGameManager.CURRENT_LEVEL + "EndWinW" + ZaltevikGameManager.CURRENT_WORLD , 0);
                StartCoroutine(mPanelTopStars.MoveOutside(ZaltevikGUIWidget.DIRECTION.TOP, 1.5f, null, ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
                ZaltevikAudioManager.instance.PlaySound("popup_win", ZaltevikAudioManager.SOUND_TYPE.NORMAL, 1f);
                StartCoroutine(mPanelPopupCongratulation.MoveBackInside(1.5f, onCongratulationPopupMoveInsideFinished, 0.0f, ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
                
                
                break;
            case ZaltevikGameManager.GAME_STATE.LOST:
                ZaltevikAnalyticsManager.instance.TrackEvent("HeavenHell", "LEndLose", "L" + ZaltevikGameManager.CURRENT_LEVEL + "EndLoseW" + ZaltevikGameManager.CURRENT_WORLD , 0);
                ZaltevikAudioManager.instance.PlaySound("popup_fail", ZaltevikAudioManager.SOUND_TYPE.NORMAL, 1f);
                StartCoroutine(mPanelPopupFail.MoveBackInside(1.5f, null, 0.0f, ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
                break;
        }
    }

    public void ResetStarTexture() {
        ArrayList starsList = mPanelTopStars.getChildren();
        for (int i = 0; i < starsList.Count; i++ ) {
            ((ZaltevikGUISprite)starsList[i]).setTexture(textureLevelStarDisabled);
            ((ZaltevikGUISprite)starsList[i]).setOpacity(1f);
        }
    }

    /** start displaying a star (in game) */
    public void StartUpdateStarTexture() {
        StartCoroutine(displayStarTexture(ZaltevikGameManager.NB_STAR_TAKEN));
    }
    
    IEnumerator displayStarTexture(int currentStar) {
        ArrayList mSpriteTopStars = mPanelTopStars.getChildren();
        if (currentStar < mSpriteTopStars.Count) {
            Interpolator interpo = new LinearInterpolator(0.3f, 1, 0.2f, null);
            while (!interpo.isFinished()) {
                ((ZaltevikGUISprite)mSpriteTopStars[currentStar]).setOpacity(interpo.getValueAsFloat());
                yield return null;
            }
            ((ZaltevikGUISprite)mSpriteTopStars[currentStar]).setTexture(textureLevelStar);
            interpo = new LinearInterpolator(0.3f, 0.2f, 1, null);
            while (!interpo.isFinished()) {
                ((ZaltevikGUISprite)mSpriteTopStars[currentStar]).setOpacity(interpo.getValueAsFloat());
                yield return null;
            }
        }
    }

    private void onCongratulationPopupMoveInsideFinished() {
        if(ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.WON) {
            ZaltevikAccountDataManager.instance.updateNbStarForLevel(ZaltevikGameManager.CURRENT_WORLD, ZaltevikGameManager.CURRENT_LEVEL, ZaltevikGameManager.NB_STAR_TAKEN);
            ZaltevikAccountDataManager.instance.updateMaxLevel(ZaltevikGameManager.CURRENT_WORLD, ZaltevikGameManager.CURRENT_LEVEL);
            ZaltevikAccountDataManager.instance.updateMaxWorldAfterWorldWon(ZaltevikGameManager.CURRENT_WORLD, ZaltevikGameManager.CURRENT_LEVEL);

            ZaltevikAccountDataManager.instance.updateMaxWorldFromGameNbStar();
            ZaltevikAnalyticsManager.instance.sendWorlAllStarUnique(ZaltevikGameManager.CURRENT_WORLD);
        }
        StartCoroutine(displayStarPopup());
    }

    IEnumerator displayStarPopup() {
        for (int i = 0; i < mSpriteStarsCongratulation.Length;  ) {
            if(i < ZaltevikGameManager.NB_STAR_TAKEN) {
                ZaltevikAudioManager.instance.PlaySound("star_" + (i+1), ZaltevikAudioManager.SOUND_TYPE.NORMAL, 1f);
            }
            mSpriteStarsCongratulation[i].setTexture(ZaltevikGameManager.NB_STAR_TAKEN >= i + 1 ? textureLevelStar : textureLevelStarDisabled);
            Interpolator interpo = new LinearInterpolator(0.5f, 0, 1, null);
            while (!interpo.isFinished()) {
                mSpriteStarsCongratulation[i].setOpacity(interpo.getValueAsFloat());
                yield return 0;
            }
            i++;
        }
        yield return 0;
    }

    /** OnGUI => display of the elements of the game GUI */
    private void OnGUI() {
        // draw game
        gameOnGUI();
        mPanelTopStars.draw();
        mPanelGameButtons.draw();
        mPanelPopupCongratulation.draw();
        mPanelPopupFail.draw();
        mPanelPause.draw();
        mLabelCurrentLevel.draw();
    }
}

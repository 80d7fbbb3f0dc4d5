/*
 * Builds the main menu. defineScreen sets the store text, social, sound and more-games button art,
 * and turns off debug logging. initScreen stacks four main buttons and the extra buttons, then may
 * show a one-time thank-you popup that grants 500 coins. The popup is shown when a saved star
 * count is nonzero and a saved flag is not yet set. The press handlers move to the level,
 * achievements, shop or credits screens, or start a share and log an analytics event. While the
 * popup is visible it takes every touch, and the main buttons get none.
 */
using UnityEngine;
using zaltevik;

public class MenuGameCenter : ZaltevikMenuCenter
{
	private	ZaltevikGUISprite					mSpriteTitle;
	private	ZaltevikGUIImageButton	mIButtonPlay;
    private ZaltevikGUIImageButton mIButtonAccount;
    private ZaltevikGUIImageButton mIButtonAchievements; 
    private ZaltevikGUIImageButton mIButtonShop;


	private ZaltevikGUIImageButton mIButtonCredit;
	
	private ZaltevikGUIImageButton mIButtonHeyzap;


    /// <summary>
    /// Stays null unless the thank-you popup is created, so drawing and touch handling check it
    /// first.
    /// </summary>
    private ZaltevikGUIPanel mRewardPanel;
    
	public override void defineScreen()
	{
		ZaltevikConstants.DESCRIPTION = "In HeavenHell you have to help angels get rid of the demons!";
		ZaltevikConstants.URL_LINK_STORE = "http://store.example/hh";
	
		useNoMoreAds = false;

		setTextureSocialButtons("BtnCenter/sprite_social_share", "Button/btn_social_facebook", null, "Button/btn_social_twitter", null);
		setPositionSocialButtons(new Vector2(0.14f, 0.75f), new Vector2(0.1f, 0.86f), new Vector2(0.03f, 0.86f));
		setSizeSocialButtons(0, 0.06f, 0.06f);
		
		
		setTextureSoundButtons("btn_son", null, "btn_muet", null, "btn_melody", null, "btn_melody_off", null);  
		setSizeSounds(0.1f, 0.1f); 
        setPositionSounds(new Vector2(0.78f, 0.03f), new Vector2(0.883f, 0.03f));

		setMoreGamesTexture("btn_other_games", "btn_other_games_pressed");
        
        ZaltevikGUIUtil.debug = false;
		ZaltevikUtil.displayLogs = false;
		ZaltevikWrapper.disableAndroidMarketDependencies = false;
	}

	public override void initScreen()
	{
        //play - account - achievements - shop

		float tRatio = 0.23f;
        float tStep = 0.17f;

        mIButtonPlay = new ZaltevikGUIImageButton(false, null, new Vector2(0.3f, tRatio), 0.4f, ZaltevikTextureManager.GetTexture("BtnCenter/btn_play"), ZaltevikTextureManager.GetTexture("BtnCenter/btn_play_pressed"), onStartPressed); tRatio += tStep;
        mIButtonAccount = new ZaltevikGUIImageButton(false, null, new Vector2(0.3f, tRatio), 0.4f, ZaltevikTextureManager.GetTexture("BtnCenter/btn_account"), ZaltevikTextureManager.GetTexture("BtnCenter/btn_account_pressed"), onAccountPressed); tRatio += tStep;
        mIButtonAchievements = new ZaltevikGUIImageButton(false, null, new Vector2(0.3f, tRatio), 0.4f, ZaltevikTextureManager.GetTexture("BtnCenter/btn_achievements"), ZaltevikTextureManager.GetTexture("BtnCenter/btn_achievements_pressed"), onAchievementsPressed); tRatio += tStep;
        mIButtonShop = new ZaltevikGUIImageButton(false, null, new Vector2(0.3f, tRatio), 0.4f, ZaltevikTextureManager.GetTexture("BtnCenter/btn_shop"), ZaltevikTextureManager.GetTexture("BtnCenter/btn_shop_pressed"), onShopPressed); tRatio += tStep;

		mIButtonCredit	   			 = new ZaltevikGUIImageButton(false, null, new Vector2(0.135f, 0.86f), 0.061f, ZaltevikTextureManager.GetTexture("Button/btn_i"), ZaltevikTextureManager.GetTexture("Button/btn_i_pressed"), onCreditPressed);
		mIButtonHeyzap				 = new ZaltevikGUIImageButton(false, null, new Vector2(0.135f, 0.865f), 0.2f, ZaltevikTextureManager.GetTexture("BtnCenter/btn_heyzap"), null, onHeyzapPressed);

        // Narrows each main button's touch area to an inner part of its image.
        mIButtonPlay.setTouchableRect(0.15f, 0.2f, 0.7f, 0.6f);
        mIButtonAccount.setTouchableRect(0.15f, 0.2f, 0.7f, 0.6f);
        mIButtonAchievements.setTouchableRect(0.15f, 0.2f, 0.7f, 0.6f);
        mIButtonShop.setTouchableRect(0.15f, 0.2f, 0.7f, 0.6f);
		mIButtonCredit.setTouchableRect(0.05f, 0.05f, 0.91f, 0.91f);
		mIButtonHeyzap.setTouchableRect(0.05f, 0.05f, 0.91f, 0.91f);
		       
		mSpriteTitle = new ZaltevikGUISprite(false, null, new Vector2(0.02f, 0.04f), 0.93f, "BtnCenter/img_heaven_title");


        initializeThanksForPlayingPopup();
    }

    private void initializeThanksForPlayingPopup()
    {
        // A stored 1 means the reward was already handled.
        if (PlayerPrefs.GetInt("PREF_THX_FOR_PLAYING_REWARD", 0) == 1)
            return;

        // The popup appears only when GAME_NB_STAR is nonzero, so a player must have earned stars
        // first.
        if (PlayerPrefs.GetInt("PREF_THX_FOR_PLAYING_REWARD", 0) == 0 && PlayerPrefs.GetInt("GAME_NB_STAR", 0) != 0)
        {
            mRewardPanel = new ZaltevikGUIPanel(true, null, new Vector2(0.05f, 0.4f), new Vector2(0.6f, 0.6f));
            new ZaltevikGUISprite(true, mRewardPanel, new Vector2(0, -0.25f), 1.5f, ZaltevikTextureManager.GetTexture("BtnCenter/img_thx_for_playing"));
            new ZaltevikGUIImageButton(true, mRewardPanel, new Vector2(1.15f, -0.3f), 0.1f, ZaltevikTextureManager.GetTexture("BtnShop/btn_close"), ZaltevikTextureManager.GetTexture("BtnShop/btn_close_pressed"), onCloseButtonPressed, 0);

            mRewardPanel.setOutside(ZaltevikGUIWidget.DIRECTION.TOP);
            // The panel is first placed above the screen, then slides back in over 1.5 seconds
            // with an elastic curve.
            StartCoroutine(mRewardPanel.MoveBackInside(1.5f, null, 0, ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
            
            // The labels on the shop and achievements screens show the coin total as it was when
            // they were built. These calls refresh them, which needs both components on this
            // GameObject with their labels already created.
            CoinManager.addCoins(500);
            GetComponent<MenuShop>().updateTotalCoinsLabel();
            GetComponent<MenuAchievements>().updateTotalCoinsLabel();
        }
        //Don't display it twice
        PlayerPrefs.SetInt("PREF_THX_FOR_PLAYING_REWARD", 1);
    }


    private void onStartPressed( object _command)
    {
        ZaltevikGUIMenu.instance.startMoveToScreen(screenName, ZaltevikMenuWorld.screenName);
	}

    private void onAchievementsPressed(object _command)
    {
        ZaltevikGUIMenu.instance.startMoveToScreen(screenName, MenuAchievements.screenName);
    }

    private void onShopPressed(object _command)
    {
        ZaltevikGUIMenu.instance.startMoveToScreen(screenName, MenuShop.screenName);
    }


	private void onCreditPressed(object _command)
	{
		ZaltevikGUIMenu.instance.startMoveToScreen(screenName, MenuCredits.screenName);
	}
	
    private void onHeyzapPressed(object _command)
	{
		ZaltevikWrapper.getInstance().startHeyzapButton(ZaltevikSocialManager.instance.getShareMessage());
		ZaltevikAnalyticsManager.instance.TrackEvent("HeavenHell", "ShareHeyzapMenu", "Launch", 0);
	}

    private void onCloseButtonPressed(object _cmd)
    {
        // The close button exists only inside the popup, but the guard keeps a missing panel from
        // causing an error.
        if (mRewardPanel == null)
            return;
        StartCoroutine(mRewardPanel.MoveOutside(ZaltevikGUIWidget.DIRECTION.TOP, 0.5f, null, ZaltevikGUIWidget.INTERPOLATOR.LINEAR));
    }

	
	public override void	drawScreen()
	{
        mSpriteTitle.draw();
		mIButtonPlay.draw();
        mIButtonAccount.draw();
        mIButtonShop.draw();
        mIButtonAchievements.draw();
		mIButtonHeyzap.draw();

        // Drawn after the buttons so the popup appears above them.
        if (mRewardPanel != null)
            mRewardPanel.draw();
	}

	public override void	processTouch()
	{
        // While the popup is up, the main buttons get no touches; once it stops reporting visible,
        // they take touches again.
        if (mRewardPanel != null && mRewardPanel.isVisible())
            mRewardPanel.processTouch();

        else
        {
            mIButtonPlay.processTouch();
            mIButtonAccount.processTouch();
            mIButtonShop.processTouch();
            mIButtonAchievements.processTouch();
            mIButtonHeyzap.processTouch();
        }
    }
}

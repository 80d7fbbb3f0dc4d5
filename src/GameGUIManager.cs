/*
 * Customises the shared game GUI through the base class's hooks. gameDefineTextures registers
 * resource paths for the stars, game, sound, popup, shop and pause buttons, plus the popup sprite
 * offsets. gamePreStart builds the in-game button panel, the three top stars and the contents of
 * the failure and congratulation popups. gamePostStart adds the world and level label. The buttons
 * either open the shop menu, post a Heyzap share or call the base class's handlers.
 */
using UnityEngine;
using zaltevik; 

public class GameGUIManager : MyZaltevikGameGUIManager
{		
	public override void gameDefineTextures()
	{
		
		setTextureLevelStar("popups/img_level_star","popups/img_level_star_disabled",new Vector2(0.35f,0.6f), Vector2.zero); 
		setTextureGameButtons("Button/btn_popup_pause", 
		                      "Button/btn_popup_pause_pressed",
		                      "Button/btn_popup_replay", 
		                      "Button/btn_popup_replay_pressed");
		
		setTextureButtonSounds("Button/btn_sound",
		                       "Button/btn_sound_pressed",
		                       "Button/btn_muet",
		                       "Button/btn_muet_pressed",
		                       "Button/btn_melody",
		                       "Button/btn_melody_pressed",
		                       "Button/btn_melody_off",
		                       "Button/btn_melody_off_pressed");
		
		setTexturePopupSprite(	"popups/img_sprite_mission_failed",
		                     	"popups/img_sprite_congratulation",
		                     	"popups/img_sprite_background");
		
		
		setPositionPopupSprite( new Vector2(0.25f,0.05f),
		                       new Vector2(0.25f,0.05f),
		                       new Vector2(- 0.05f,- 0.125f));

		setNoMoreAdsTexture("popups/btn_shop", "popups/btn_shop_pressed");
		
		setTexturePauseButtons(	"popups/resume",
		                      	"popups/resume_pressed",
		                      	"popups/main_menu",
		                      	"popups/main_menu_pressed",
		                      	"popups/replay",
		                      	"popups/replay_pressed",
		                      	"popups/skip_level",
		                      	"popups/skip_level_pressed");
		// This flag goes with the custom game-button panel that gamePreStart builds.
		overrideGameButtons = true;
	}
	
	public override void gamePreStart()
	{
		// A panel at x 0.84 with size 0.15 holds two buttons at 0.45 scale: replay at y 0.04 and
		// pause below it at y 0.7.
		mPanelGameButtons = new ZaltevikGUIPanel( false, null, new Vector2(0.84f, 0.015f), new Vector2(0.15f, 0.15f));		
		new ZaltevikGUIImageButton( true, mPanelGameButtons, new Vector2(0f,0.04f), 0.45f, textureGameButtonReplay, textureGameButtonReplayPressed, onReplayButtonPressed );
		new ZaltevikGUIImageButton( true, mPanelGameButtons, new Vector2(0f,.7f), 0.45f, textureGameButtonPause, textureGameButtonPausePressed, onPauseButtonPressed );

		mPanelTopStars = new ZaltevikGUIPanel( false, null, new Vector2(.015f,.0f), new Vector2(.19f,.15f));
		// The top-left panel's rect is split into one rect per star, and each rect gets a disabled
		// star sprite, so the array length sets how many stars appear.
		Rect[] rStars = ZaltevikGUIUtil.RectQuadrillageInRect(mPanelTopStars.rect, 1, 3, .025f);
		for( int iRect = 0; iRect < rStars.Length; iRect++ )
		{
			new ZaltevikGUISprite(true, mPanelTopStars, rStars[iRect], textureLevelStarDisabled);
		}
		
		//----gamePERDU
		overridePopups = true;
		// The backdrop sprite is created before the failure art and buttons, and only when its
		// texture is not null.
		if(texturePopupSpriteBackground != null)
		new ZaltevikGUISprite(true, this.mPanelPopupFail, new Vector2(0.07f,-0.2f), 0.85f, texturePopupSpriteBackground);
		
		new ZaltevikGUISprite(true, this.mPanelPopupFail, new Vector2(0.185f,-0.2f), 0.65f, texturePopupSpriteFailed);//---
		// Home and replay sit on the same row at y 0.67, with replay 0.165 to the left of home.
		ZaltevikGUIButton btnHomeFail = new ZaltevikGUIImageButton(true, this.mPanelPopupFail, new Vector2( 0.51f,0.67f), 0.152f, "Button/btn_popup_home", "Button/btn_popup_home_pressed", this.onHomeButtonPressed);//---
		ZaltevikGUIButton btnReplayFail = new ZaltevikGUIImageButton(true, this.mPanelPopupFail, new Vector2( 0.345f,0.67f), 0.152f, "Button/btn_popup_replay", "Button/btn_popup_replay_pressed", this.onReplayButtonPressed);
		
		
		// A row of four small buttons at y 0.93, each 0.11 apart: Heyzap at 0.275, Twitter at
		// 0.385, Facebook at 0.495 and shop at 0.605. The Heyzap button uses one texture for both
		// states.
		new ZaltevikGUIImageButton(true, this.mPanelPopupFail, new Vector2( 0.275f,0.93f), 0.11f, "popups/btn_heyzap", "popups/btn_heyzap", this.onHeyzapButtonPressed);
		new ZaltevikGUIImageButton(true, this.mPanelPopupFail, new Vector2( 0.385f,0.93f), 0.11f, "popups/btn_social_twitter", "popups/btn_social_twitter_pressed", this.onTwitterButtonPressed);
		new ZaltevikGUIImageButton(true, this.mPanelPopupFail, new Vector2( 0.495f,0.93f), 0.11f, "popups/btn_social_facebook", "popups/btn_social_facebook_pressed", this.onFacebookButtonPressed);
		// The shop button uses the no-more-ads textures set in gameDefineTextures rather than
		// fixed paths.
		ZaltevikGUIImageButton btnShopFail = new ZaltevikGUIImageButton(true, this.mPanelPopupFail, new Vector2( 0.605f,0.93f), 0.11f, textureNoMoreAds, textureNoMoreAdsPressed, this.onShopPressed,0);

		//for bigger touch area for the home/replay/shop buttons
		btnShopFail.setTouchableRect(.01f,-.05f, 1f, 1.1f);
		// Home and replay share a .92 by .89 rect at a .05 offset, while the shop button gets 1 by
		// 1.1 at a -0.05 vertical offset.
		btnReplayFail.setTouchableRect(.05f,.05f, .92f, .89f);
		btnHomeFail.setTouchableRect(.05f,.05f, .92f, .89f);
		
		// ---------congratulation
		if(texturePopupSpriteBackground != null)
		new ZaltevikGUISprite(true, this.mPanelPopupCongratulation, new Vector2(0.07f,-0.2f), 0.85f, texturePopupSpriteBackground);
		
		// The congratulation sprite sits higher and smaller than the failure one. Home, replay and
		// next follow 0.16 apart at y 0.67.
		new ZaltevikGUISprite(true, this.mPanelPopupCongratulation, new Vector2(0.27f,-0.1f), 0.45f, texturePopupSpriteCongratulation);//---
		ZaltevikGUIButton btnNext = new ZaltevikGUIImageButton(true, this.mPanelPopupCongratulation, new Vector2( 0.59f,0.67f), 0.14f, "Button/btn_popup_next", "Button/btn_popup_next_pressed", this.onPopupNextButtonPressed);//---
		ZaltevikGUIButton btnHome = new ZaltevikGUIImageButton(true, this.mPanelPopupCongratulation, new Vector2( 0.27f,0.67f), 0.14f, "Button/btn_popup_home", "Button/btn_popup_home_pressed", this.onHomeButtonPressed);//---
		ZaltevikGUIButton btnReplay = new ZaltevikGUIImageButton(true, this.mPanelPopupCongratulation, new Vector2( 0.43f,0.67f), 0.14f, "Button/btn_popup_replay", "Button/btn_popup_replay_pressed", this.onReplayButtonPressed);//---
		
		// This repeats the failure popup's social and shop row, with the same positions and
		// handlers.
		new ZaltevikGUIImageButton(true, this.mPanelPopupCongratulation, new Vector2( 0.275f,0.93f), 0.11f, "popups/btn_heyzap", "popups/btn_heyzap", this.onHeyzapButtonPressed);
		new ZaltevikGUIImageButton(true, this.mPanelPopupCongratulation, new Vector2( 0.385f,0.93f), 0.11f, "popups/btn_social_twitter", "popups/btn_social_twitter_pressed", this.onTwitterButtonPressed);
		new ZaltevikGUIImageButton(true, this.mPanelPopupCongratulation, new Vector2( 0.495f,0.93f), 0.11f, "popups/btn_social_facebook", "popups/btn_social_facebook_pressed", this.onFacebookButtonPressed);
		ZaltevikGUIImageButton btnShopCongratulation = new ZaltevikGUIImageButton(true, this.mPanelPopupCongratulation, new Vector2( 0.605f,0.93f), 0.11f, textureNoMoreAds, textureNoMoreAdsPressed, this.onShopPressed,0);
		
		//for bigger touch area for the home/replay/shop buttons
		btnShopCongratulation.setTouchableRect(.01f,-.05f, 1f, 1.1f);
		btnNext.setTouchableRect(.05f,.05f, .92f, .89f);
		btnReplay.setTouchableRect(.05f,.05f, .92f, .89f);
		btnHome.setTouchableRect(.05f,.05f, .92f, .89f);
		
		
		//star popup
		mSpriteStarsCongratulation = new ZaltevikGUISprite[3]; 
		// Three popup stars at x 0.30, 0.445 and 0.58. The middle one is at y 0.46 and the outer
		// two at 0.44, and all start with the disabled texture.
		mSpriteStarsCongratulation[0] = new ZaltevikGUISprite(true, mPanelPopupCongratulation, new Vector2(0.30f,0.44f), 0.11f, textureLevelStarDisabled);
		mSpriteStarsCongratulation[1] = new ZaltevikGUISprite(true, mPanelPopupCongratulation, new Vector2(0.445f,0.46f), 0.11f, textureLevelStarDisabled);
		mSpriteStarsCongratulation[2] = new ZaltevikGUISprite(true, mPanelPopupCongratulation, new Vector2(0.58f,0.44f), 0.11f, textureLevelStarDisabled);
		
		// The stars start fully transparent, and nothing in this class raises their opacity again.
		for( int i = 0; i < mSpriteStarsCongratulation.Length; i++)
		{
			mSpriteStarsCongratulation[i].setOpacity(0.0f);	
		}
		
	}
	
	/// <summary>
	/// The static flag is set before the scene load starts, and static fields keep their value
	/// across Unity scene loads. The cmd argument is ignored.
	/// </summary>
	void onShopPressed(object cmd)
	{
		MenuShop.jumpToShop = true;
		ZaltevikUIManager.instance.startLoadScene("MainMenu");
	}
	
	void onHeyzapButtonPressed(object _cmd){
		// Any state other than LOST, including a win, posts the win message and logs the win
		// event.
		if(ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.LOST)
		{
			ZaltevikWrapper.getInstance().startHeyzapButton(ZaltevikSocialManager.instance.getLostMessage());
			
			ZaltevikAnalyticsManager.instance.TrackEvent("HeavenHell", "ShareHeyzapPopupLost", "Launch", 0);
		}
		else
		{
			ZaltevikWrapper.getInstance().startHeyzapButton(ZaltevikSocialManager.instance.getWinMessage());
			
			ZaltevikAnalyticsManager.instance.TrackEvent("HeavenHell", "ShareHeyzapPopupWin", "Launch", 0);
		}
	}
	
	/// <summary>
	/// The label reads, for example, "WORLD 3 - LEVEL 7". Worlds below 5 get black text and world 5
	/// onward a teal colour.
	/// </summary>
	public override void gamePostStart(){
		mLabelCurrentLevel = new ZaltevikGUILabel( 
		                                       null, 
		                                       new Vector2(.01f,.9f), 
		                                       new Vector2(.38f,.1f), 
		                                       "WORLD "+ZaltevikGameManager.CURRENT_WORLD+" - LEVEL "+ZaltevikGameManager.CURRENT_LEVEL,
		                                       ZaltevikGUILabel.LabelSize.BIG
		                                       );	
		mLabelCurrentLevel.setTextAnchor(TextAnchor.MiddleLeft);
		if( ZaltevikGameManager.CURRENT_WORLD < 5 ) mLabelCurrentLevel.setTextColor(Color.black);
		else mLabelCurrentLevel.setTextColor(new Color(0.13f,0.6f,0.6f));
	}
	
	/// <summary>
	/// The override has an empty body, so this class adds no per-frame GUI drawing.
	/// </summary>
	public override void gameOnGUI(){
		
	}
}

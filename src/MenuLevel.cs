/*
 * Lays out the level grid for the current world. Each cell holds a level button, a locked overlay
 * and three star sprites, and all start in the locked look. Textures are loaded one per level
 * number, and button i uses texture i + 1. A header shows the world's stars against three per
 * level. Pressing a button passes its zero-based index, which onLevelPressed turns into a
 * one-based CURRENT_LEVEL before loading the level scene.
 */
using UnityEngine;
using zaltevik;

public class MenuLevel : ZaltevikMenuLevel
{
	/// <summary>
	/// One slot more than the level count so that slot n can hold the image for level n; slot 0 is
	/// loaded but unused by the buttons.
	/// </summary>
	Texture2D[] textureBtnLevel = new Texture2D[ZaltevikGameManager.NB_LEVEL_PER_WORLD + 1];
	Texture2D[] textureBtnLevelPressed = new Texture2D[ZaltevikGameManager.NB_LEVEL_PER_WORLD + 1];
	Texture2D textureBtnLevelLocked;
	
	ZaltevikGUISprite spriteBoard;
	ZaltevikGUISprite spriteBoard1;
	ZaltevikGUISprite spriteBoard2;
	ZaltevikGUISprite spriteBoard3;
	
	public override void 	defineScreen()
	{
		setTextureButtonBack("btn_back", null);
		setTextureLevelStar("popups/img_level_star", "popups/img_level_star_disabled");
		useSoundForLevelButton = false;
		overrideLevelDesign = true;
	}
	
	public override void	initScreen()
	{
		mPanel = new ZaltevikGUIPanel(true, new Vector2(0.13f, 0.1f), new Vector2(0.74f, 0.85f));

		// Splits the panel into NB_LEVEL_PER_WORLD/5 by 5 cells. With 20 levels that is 4 by 5 =
		// 20 cells; integer division drops any remainder, leaving fewer cells than levels.
		Rect[] rectArray = ZaltevikGUIUtil.RectQuadrillageInRect(mPanel.rect, ZaltevikGameManager.NB_LEVEL_PER_WORLD/5, 5, 0.02f);
		
		levelStars = new ZaltevikGUISprite[rectArray.Length][];
		panelFils = new ZaltevikGUIPanel[rectArray.Length];
		
		for (int i = 0; i < textureBtnLevel.Length; i++)
		{
			textureBtnLevel[i] = ZaltevikTextureManager.GetTexture("BtnLevel/btn_level_" + i);
			textureBtnLevelPressed[i] = ZaltevikTextureManager.GetTexture("BtnLevel/btn_level_" + i + "_pressed");
		}
		textureBtnLevelLocked = ZaltevikTextureManager.GetTexture("BtnLevel/btn_level_disabled");
		
		for (int i = 0; i < rectArray.Length; i++)
		{
			panelFils[i] = new ZaltevikGUIPanel(true, mPanel, rectArray[i], false);
			levelStars[i] = new ZaltevikGUISprite[3];
			// The zero-based cell index is the button's command value, later read by
			// onLevelPressed.
			ZaltevikGUIImageButton tIButton= new ZaltevikGUIImageButton(true, panelFils[i], Vector2.zero, 0.91f, textureBtnLevel[i+1], textureBtnLevelPressed[i+1], preOnLevelPressed, i);
			tIButton.setTouchableRect(0.02f, -0.03f, 1, 1.05f);
			ZaltevikGUISprite tSpriteLocked = new ZaltevikGUISprite(true, panelFils[i], Vector2.zero, 0.91f, textureBtnLevelLocked);
			levelStars[i][0] = new ZaltevikGUISprite(true, panelFils[i], new Vector2(0.1f, 0.62f), 0.23f, textureLevelStarDisabled);
			levelStars[i][1] = new ZaltevikGUISprite(true, panelFils[i], new Vector2(0.35f, 0.62f), 0.23f, textureLevelStarDisabled);
			levelStars[i][2] = new ZaltevikGUISprite(true, panelFils[i], new Vector2(0.6f, 0.62f), 0.23f, textureLevelStarDisabled);
			// Every cell starts locked, with the button and stars hidden.
			tSpriteLocked.setVisible(true);
			tIButton.setVisible(false);
			levelStars[i][0]	.setVisible(false);
			levelStars[i][1]	.setVisible(false);
			levelStars[i][2]	.setVisible(false);
		}
		loadStatusTextures();
		
		mSpriteStar	  = new ZaltevikGUISprite(false, null, new Vector2(0.95f, 0.035f), 0.04f, textureLevelStar);
		// The maximum is three stars per level; with 20 levels the text reads as the stored count
		// over 60.
		mLabelNbStar  = new ZaltevikGUILabel(null, new Vector2(0.8f, 0.02f), new Vector2(0.15f, 0.1f), PlayerPrefs.GetInt("WORLD"+ZaltevikGameManager.CURRENT_WORLD+"_NB_STAR",0)+"/"+(ZaltevikGameManager.NB_LEVEL_PER_WORLD*3), ZaltevikGUILabel.LabelSize.BIG);
		mLabelNbStar.setTextColor(Color.black);
		mLabelNbStar.setTextAnchor(TextAnchor.MiddleRight);

		mStatusSprite = new ZaltevikGUISprite(false, null, new Vector2(0.02f, 0.23f), 0.02f, textureStatusNormal);
		mStatusLabel  = new ZaltevikGUILabel(null, new Vector2(0.04f, 0.205f), new Vector2(0.18f, 0.07f), string.Empty, ZaltevikGUILabel.LabelSize.SMALL);
		mStatusLabel.setTextAnchor(TextAnchor.MiddleLeft);
		mStatusLabel.setTextColor(Color.black);

		mLabelWorld  = new ZaltevikGUILabel(null, new Vector2(0.4f, 0.01f), new Vector2(0.2f, 0.1f), string.Empty, ZaltevikGUILabel.LabelSize.BIG);
		mLabelWorld.setTextColor(Color.black);
		mLabelWorld.setTextAnchor(TextAnchor.MiddleCenter);

		mIButtonBack	   = new ZaltevikGUIImageButton(false, null, new Vector2(0.03f, 0.03f), 0.1f, textureButtonBack, textureButtonBackPressed, onBackButtonPressed);
	}
	
	public override void	drawScreen()
	{
		mPanel.draw();
		mIButtonBack.draw();
	}
	
	public override void	processTouch()
	{
	}
	
	public override void onLevelPressed (object _command)
	{
		int levelIndex = (int) _command;
		// Converts the zero-based button index to a one-based level number, so the first cell sets
		// level 1.
		ZaltevikGameManager.CURRENT_LEVEL = levelIndex+1;
        ZaltevikUIManager.instance.startLoadScene("WorldXLevelY");
	}
}

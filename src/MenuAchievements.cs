/*
 * Shows the player's achievements as a scrolling list of four rows, with the coin total above
 * them. initScreen turns each achievement in AchievementManager into one or more display entries
 * in achievementList. It then builds four fixed row panels and fills them through
 * updateAchievementPanel. The arrow buttons move mAchievementIndex, the start of the visible
 * window, one entry at a time. They also show or hide themselves at the two ends and refill the
 * rows. updateTotalCoinsLabel lets other screens refresh the total after coins change.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using zaltevik;

public class MenuAchievements : ZaltevikGUIMenuScreen
{
	/// <summary>
	/// Set from the runtime type name in preDefineScreen; other screens pass it to
	/// startMoveToScreen to navigate here.
	/// </summary>
	public static string	screenName;

    private ZaltevikGUIPanel mPanel;
    private ZaltevikGUIImageButton mIButtonPrevious;
    private ZaltevikGUIImageButton mIButtonNext;
	
    private ZaltevikGUILabel totalCoinsLabel;
    private ZaltevikGUISprite coinSprite;

    private ZaltevikGUIImageButton mIButtonBack;
	
    /// <summary>
    /// Position in achievementList of the entry shown in the first row; the arrow handlers keep it
    /// between 0 and Count minus the row count.
    /// </summary>
    private int mAchievementIndex = 0;
    private ZaltevikGUIPanel[] mAchievementItemPanel = new ZaltevikGUIPanel[4];
    /// <summary>
    /// Flattened display entries, so a multi-goal achievement takes several rows.
    /// </summary>
    private System.Collections.ArrayList achievementList = new System.Collections.ArrayList();
    	
	public override void	preDefineScreen()
	{
		screenName = GetType().ToString();
		setScreenPosition(-1, 0);
	}

	public override void	defineScreen()
	{}


	public override void	initScreen()
    {
        coinSprite = new ZaltevikGUISprite(false, null, new Vector2(0.8f, 0.02f), 0.05f, ZaltevikTextureManager.GetTexture("sprite_coin"));
        // The total is read once here; later coin changes show only after updateTotalCoinsLabel is
        // called.
        totalCoinsLabel = new ZaltevikGUILabel(null, new Vector2(0.4f, -0.44f), new Vector2(0.4f, 1), "Total: " + CoinManager.getCoinCount(), ZaltevikGUILabel.LabelSize.BIG);
        totalCoinsLabel.setTextColor(Color.black);
        totalCoinsLabel.setTextAnchor(TextAnchor.MiddleRight);

        foreach (KeyValuePair<string, Achievement> a in AchievementManager.instance.achievementDictionnary)
        {
            // IsSubclassOf is false for the class itself, so only derived count and basic
            // achievements match these first two branches, while the last branch matches the exact
            // finish-world type.
            if (a.Value.GetType().IsSubclassOf(typeof(AchievementCount)))
            {
                AchievementCount countAchievement = (AchievementCount)a.Value;

                // Each goal of a count achievement becomes its own entry, pairing description,
                // coin reward and status by the same index.
                for (int i = 0; i < countAchievement.goalArray.Length; i++)
                    achievementList.Add(new Achievement(a.Value.icon, countAchievement.descriptionArray[i], countAchievement.coinArray[i], countAchievement.getStatus(i)));
            }
            else if (a.Value.GetType().IsSubclassOf(typeof(AchievementBasic)))
            {
                AchievementBasic basicAchievement = (AchievementBasic)a.Value;
                achievementList.Add(new Achievement(a.Value.icon, a.Value.description, a.Value.coin, basicAchievement.getStatus()));
            }
            else if (a.Value.GetType() == typeof(AchievementFinishWorld))
            {
                AchievementFinishWorld finishWorldAchievement = (AchievementFinishWorld)a.Value;
                for (int i = 0; i < finishWorldAchievement.coinArray.Length; i++)
                    achievementList.Add(new Achievement(a.Value.icon, finishWorldAchievement.descriptionArray[i], finishWorldAchievement.coinArray[i], finishWorldAchievement.getStatus(i + 1)));
            }
        }

        mPanel = new ZaltevikGUIPanel(true, new Vector2(0.05f, 0.09f), new Vector2(0.9f, 0.9f));

        new ZaltevikGUISprite(true, mPanel, new Vector2(0, 0.04f), 1, ZaltevikTextureManager.GetTexture("BtnAchievements/img_achievements"), ScaleMode.ScaleToFit);
        new ZaltevikGUISprite(true, mPanel, new Vector2(0.05f, -0.1f), 0.9f, ZaltevikTextureManager.GetTexture("BtnAchievements/img_fond"));
        mIButtonNext = new ZaltevikGUIImageButton(true, mPanel, new Vector2(0.78f, 0.8f), 0.1f, ZaltevikTextureManager.GetTexture("BtnAchievements/img_arrow_down"), null, onNextButtonPressed);
        mIButtonPrevious = new ZaltevikGUIImageButton(true, mPanel, new Vector2(0.78f, 0.2f), 0.1f, ZaltevikTextureManager.GetTexture("BtnAchievements/img_arrow_up"), null, onPreviousButtonPressed);
        // The window starts at index 0, so there is nothing to go back to yet.
        mIButtonPrevious.setVisible(false);
        // A width and height of 1.2 make the touch area larger than the arrow image.
        mIButtonNext.setTouchableRect(-0.2f, -0.2f, 1.2f, 1.2f);
        mIButtonPrevious.setTouchableRect(-0.2f, -0.2f, 1.2f, 1.2f);

        //Display a part of the achievement list
        for (int i = 0; i < mAchievementItemPanel.Length; i++)
        {
            // Rows are stacked at y = 0.23 + 0.18 * i, giving 0.23, 0.41, 0.59 and 0.77, each 0.15
            // high. The children below are added in a fixed order that updateAchievementPanel
            // reads back by index. This loop reads entries 0 to 3, so the list is expected to hold
            // at least four.
            mAchievementItemPanel[i] = new ZaltevikGUIPanel(true, mPanel, new Vector2(0.1f, 0.23f + 0.18f * i), new Vector2(0.8f, 0.15f), false);
            new ZaltevikGUISprite(true, mAchievementItemPanel[i], new Vector2(-0.325f, 0f), 1.5f, ZaltevikTextureManager.GetTexture("BtnAchievements/img_cadre_marron"), ScaleMode.ScaleToFit);
            new ZaltevikGUISprite(true, mAchievementItemPanel[i], new Vector2(0.085f, 0.1f), 0.1f, ((Achievement)achievementList[i]).icon, ScaleMode.ScaleToFit);
            new ZaltevikGUISprite(true, mAchievementItemPanel[i], new Vector2(0.74f, 0.22f), 0.07f, ZaltevikTextureManager.GetTexture("BtnAchievements/icon_coin"), ScaleMode.ScaleToFit);

            new ZaltevikGUISprite(true, mAchievementItemPanel[i], new Vector2(0.04f, 0.1f), 0.037f, ZaltevikTextureManager.GetTexture("BtnAchievements/img_brown_bar"), ScaleMode.ScaleAndCrop);
            new ZaltevikGUISprite(true, mAchievementItemPanel[i], new Vector2(0.04f, 0.1f), 0.037f, ZaltevikTextureManager.GetTexture("BtnAchievements/img_yellow_bar"), ScaleMode.ScaleAndCrop);
            new ZaltevikGUILabel(mAchievementItemPanel[i], new Vector2(0.17f, 0.15f), new Vector2(0.5f, 0.7f), ((Achievement)achievementList[i]).description, ZaltevikGUILabel.LabelSize.MEDIUM).setTextAnchor(TextAnchor.MiddleLeft);
            new ZaltevikGUILabel(mAchievementItemPanel[i], new Vector2(0.6f, 0.14f), new Vector2(0.15f, 0.7f), ((Achievement)achievementList[i]).coin.ToString(), ZaltevikGUILabel.LabelSize.MEDIUM).setTextAnchor(TextAnchor.MiddleRight);
        }
        // Applies progress bars and finished icons, which the construction above does not set.
        updateAchievementPanel();

        mIButtonBack = new ZaltevikGUIImageButton(false, null, new Vector2(0.03f, 0.03f), 0.1f, ZaltevikTextureManager.GetTexture("btn_back"), null, onBackButtonPressed);

    }

    public void updateTotalCoinsLabel()
    {
        totalCoinsLabel.setText("Total: " + CoinManager.getCoinCount());
    }
		
	private void onPreviousButtonPressed(object _command)
    {
		// At index 0 nothing changes, but the check below still hides the arrow.
		if (mAchievementIndex != 0)
        {
			mAchievementIndex--;
            mIButtonNext.setVisible(true);
			updateAchievementPanel();
		}
        if (mAchievementIndex == 0)
            mIButtonPrevious.setVisible(false);

    }
	private void onNextButtonPressed( object _command)
    {
		// Advances only while a further entry lies beyond the window. With 10 entries and index 6,
		// 6 + 4 = 10 is not below 10, so the index stays put and the arrow is hidden.
		if(mAchievementIndex+mAchievementItemPanel.Length < achievementList.Count)
        {
			mAchievementIndex++;
            mIButtonPrevious.setVisible(true);
			updateAchievementPanel();
		}
        if (mAchievementIndex + mAchievementItemPanel.Length >= achievementList.Count)
            mIButtonNext.setVisible(false);
    }
		
	private void updateAchievementPanel()
    {
		for(int i=0; i<mAchievementItemPanel.Length; i++)
        {
			// The indices follow the order in which initScreen added each row's children: 1 is the
			// achievement icon, 4 the second bar sprite, 5 the description and 6 the coin label.
			ArrayList children = mAchievementItemPanel[i].getChildren();
			ZaltevikGUISprite tSpriteAchivement = (ZaltevikGUISprite) children[1];
			ZaltevikGUISprite tBrownBar = (ZaltevikGUISprite) children[4];
			ZaltevikGUILabel tLabelDescription = (ZaltevikGUILabel) children[5];
			ZaltevikGUILabel tLabelAchievementCoin = (ZaltevikGUILabel) children[6];
			
			float tStatus = ((Achievement)achievementList[mAchievementIndex+i]).status;
			
			// Starting again from the initial rect keeps repeated refreshes from shrinking the bar
			// further each time.
			tBrownBar.rect = tBrownBar.initialRect;
			// The bar keeps its bottom edge and takes a status fraction of the full height. With a
			// height of 100 and a status of 0.3, y moves down by 70 and the height becomes 30.
			tBrownBar.rect = new Rect(tBrownBar.rect.x, tBrownBar.rect.y + tBrownBar.rect.height - (tBrownBar.rect.height * tStatus), 
                tBrownBar.rect.width, tBrownBar.rect.height*tStatus);
			
			tLabelDescription.setText(((Achievement)achievementList[mAchievementIndex+i]).description);	
			tLabelAchievementCoin.setText(((Achievement)achievementList[mAchievementIndex+i]).coin.ToString());	
			
			// A status of 1 or more counts as completed and swaps in the finished icon.
			if (tStatus < 1)
				tSpriteAchivement.setTexture(((Achievement)achievementList[mAchievementIndex+i]).icon);
			else
				tSpriteAchivement.setTexture(ZaltevikTextureManager.GetTexture("BtnAchievements/icon_achievement_finished"));
		}
	}
	
	public override void	drawScreen()
    {
		// The back button is drawn last, after the panel, label and coin sprite.
		mPanel.draw();
        totalCoinsLabel.draw();
        coinSprite.draw();

        mIButtonBack.draw();
	}
	
	public override void	processTouch()
    {
		// Only the panel, which holds the arrows, and the back button receive touches.
		mPanel.processTouch();

        mIButtonBack.processTouch();
    }
}

/*
 * Drives a world-selection screen that shows three world slots at a time over the full list of
 * worlds, scrolled with previous and next arrows. initScreen loads every world's textures, builds
 * the panels, the arrows and the three slot widget sets through createWorldButton, then fills them
 * through updateWorldSelectionScreen. The shared worldPosition is the 0-based index of the world
 * in the first slot, so slot i shows world i + worldPosition; the arrows move it by one and
 * updateWorlButtonTextures rebinds the slots to the new window. Unlock state and star counts come
 * from PlayerPrefs, where MAX_WORLD is the 0-based index of the highest unlocked world and star
 * keys use 1-based world numbers.
 */
using UnityEngine;
using zaltevik;

public class MenuWorld : ZaltevikMenuWorld {
		/// <summary>
		/// Number of world slots on screen at once; the slot arrays below are sized by it, and
		/// initScreen calls createWorldButton once per slot.
		/// </summary>
		private const int NB_ITEM_TO_DISPLAY = 3;
		private ZaltevikGUISprite mSpriteSelectLevel;

		private ZaltevikGUIPanel mPanelScroll;
		private ZaltevikGUIImageButton nextButton;
		private ZaltevikGUIImageButton previousButton;
		/// <summary>
		/// 0-based index of the world in the leftmost slot; the arrow handlers keep it between 0
		/// and NB_WORLD minus NB_ITEM_TO_DISPLAY.
		/// </summary>
		private int worldPosition = 0;
		
		protected Texture2D textureCoins;
		/// <summary>
		/// These arrays are indexed by 0-based world and filled in initScreen, while the four
		/// arrays below are indexed by slot.
		/// </summary>
		private Texture2D[] textureWorldPressed = new Texture2D[ZaltevikGameManager.NB_WORLD];
		private Texture2D[] textureWorld = new Texture2D[ZaltevikGameManager.NB_WORLD];
		private Texture2D[] textureWorldLocked = new Texture2D[ZaltevikGameManager.NB_WORLD];
		private ZaltevikGUIImageButton[] worldIButton = new ZaltevikGUIImageButton[NB_ITEM_TO_DISPLAY];
		private ZaltevikGUISprite[] worldDisabledSprite = new ZaltevikGUISprite[NB_ITEM_TO_DISPLAY];
		private ZaltevikGUILabel[] nbStarPerWorldLabel = new ZaltevikGUILabel[NB_ITEM_TO_DISPLAY];
		private ZaltevikGUILabel[] nbTotalStarPerWorldLabel = new ZaltevikGUILabel[NB_ITEM_TO_DISPLAY];

	    public override void defineScreen() {
			setTextureButtonBack("btn_back", null);
			setTextureLevelStar("popups/img_level_star");
			setTextWorldColor(new Color[]{Color.black, Color.black, Color.black, Color.black, Color.white});
		    overrideWorldDesign = true;
		}
		
		public override void updateWorldSelectionScreen(){
			// The maximum counts three stars per level, so 4 worlds of 20 levels give a
			// denominator of 240. The total is set before the mPanel check, so it updates even
			// while mPanel is still null.
			mLabelTotalStar.setText("Total: " + PlayerPrefs.GetInt("GAME_NB_STAR", 0) + "/" + (ZaltevikGameManager.NB_WORLD * ZaltevikGameManager.NB_LEVEL_PER_WORLD * 3));
			int maxWorld = PlayerPrefs.GetInt("MAX_WORLD", 0);
			// mPanel and the slot widgets are created in initScreen; before that only the total
			// label is refreshed.
			if (mPanel == null) {
				return;
			}
			
			for (int i = 0 ; i < NB_ITEM_TO_DISPLAY; i++) {
				// A slot is unlocked when its world index is at most MAX_WORLD. With MAX_WORLD 1
				// and worldPosition 0, slots 0 and 1 show their buttons and slot 2 shows the
				// locked sprite.
				if (i + worldPosition <= maxWorld) {
					worldIButton[i].setVisible(true);
					worldDisabledSprite[i].setVisible(false);
					nbTotalStarPerWorldLabel[i].setVisible(false);
					nbStarPerWorldLabel[i].setVisible(true);
					// The star key uses the 1-based world number, so slot 0 at worldPosition 1
					// reads WORLD2_NB_STAR.
					nbStarPerWorldLabel[i].setText(PlayerPrefs.GetInt("WORLD" + (i + worldPosition + 1) + "_NB_STAR", 0) + "/" + (ZaltevikGameManager.NB_LEVEL_PER_WORLD * 3));
				} else {
					worldIButton[i].setVisible(false);
					worldDisabledSprite[i].setVisible(true);
					nbTotalStarPerWorldLabel[i].setVisible(true);
					// A locked slot shows the stars its world needs: NB_STAR_TO_UNLOCK_WORLD times
					// its 0-based index. With a step of 30, world index 2 shows 60, which matches
					// the thresholds in ZaltevikAccountDataManager.updateMaxWorldFromGameNbStar.
					nbTotalStarPerWorldLabel[i].setText("" + (ZaltevikGameManager.NB_STAR_TO_UNLOCK_WORLD * (i + worldPosition)));
					nbStarPerWorldLabel[i].setVisible(false);
				}
			}
		}
		
		/// <summary>
		/// Builds four overlapping widgets at one position for a slot: the pressable world button,
		/// its locked sprite and two star labels, of which updateWorldSelectionScreen shows one. It
		/// reads the textures of world _index, which fit the slot only while worldPosition is 0, so
		/// the texture arrays must be filled first.
		/// </summary>
		private void createWorldButton(int _index, Vector2 _pos, float _width) {
			worldIButton[_index] = new ZaltevikGUIImageButton(true, mPanel, _pos, _width, 
								   	   				 textureWorld[_index], textureWorldPressed[_index], preOnWorldPressed, _index);
			// Buttons are 0.24 wide but placed 0.17 apart, so their images overlap; the touchable
			// rect is narrowed to the middle of the image.
			worldIButton[_index].setTouchableRect(0.2f, 0.05f, 0.6f, 0.8f);
			
			worldDisabledSprite[_index] = new ZaltevikGUISprite(true, mPanel, _pos, _width, textureWorldLocked[_index]);
			nbTotalStarPerWorldLabel[_index] = new ZaltevikGUILabel(mPanel, _pos + new Vector2(0.1f, 0.305f), new Vector2(_width, _width), string.Empty, ZaltevikGUILabel.LabelSize.BIG);
			nbTotalStarPerWorldLabel[_index].setTextColor(new Color(0.99f, 0.85f, 0.21f, 1));
			nbTotalStarPerWorldLabel[_index].setTextAnchor(TextAnchor.MiddleLeft);
			
			nbStarPerWorldLabel[_index] = new ZaltevikGUILabel(mPanel, _pos + new Vector2(-0.003f, 0.3f), new Vector2(_width, _width), string.Empty, ZaltevikGUILabel.LabelSize.BIG);
			nbStarPerWorldLabel[_index].setTextColor(new Color(0.99f, 0.85f, 0.21f, 1));
		}
		
	    public override void initScreen() {
			this.mSpriteStar = new ZaltevikGUISprite(false, null, new Vector2(0.9f, 0.035f), 0.07f, this.textureLevelStar);
			mLabelTotalStar = new ZaltevikGUILabel(null, new Vector2(0.5f, 0.07f), new Vector2(0.4f, 0.05f), "Total: " + PlayerPrefs.GetInt("GAME_NB_STAR", 0) + "/" + (ZaltevikGameManager.NB_WORLD * ZaltevikGameManager.NB_LEVEL_PER_WORLD * 3), ZaltevikGUILabel.LabelSize.BIG);
			mLabelTotalStar.setTextAnchor(TextAnchor.MiddleRight);
			mLabelTotalStar.setTextColor(new Color(0.27f, 0.33f, 0.07f, 1));
			
			// Every world's textures are loaded before the slots are built, because
			// createWorldButton reads them.
			for (int i = 0 ; i < ZaltevikGameManager.NB_WORLD; i++) {
				textureWorld[i] = ZaltevikTextureManager.GetTexture("BtnWorld/world" + (i+1)); 
				textureWorldPressed[i] = ZaltevikTextureManager.GetTexture("BtnWorld/world" + (i+1) + "_pressed"); 
				textureWorldLocked[i] = ZaltevikTextureManager.GetTexture("BtnWorld/world" + (i+1) + "_locked"); 
			}
			mPanel = new ZaltevikGUIPanel(true, new Vector2(0.07f, -0.1f), new Vector2(1.5f, 0.9f));
			mPanelScroll = new ZaltevikGUIPanel(true, new Vector2(0f, 0.2f), new Vector2(1.05f, 0.5f));
            nextButton = new ZaltevikGUIImageButton(false, mPanelScroll, new Vector2(0.84f, 0.5f), 0.1f,  ZaltevikTextureManager.GetTexture("BtnWorld/btn_scroll_next"), null, onNextPressed, 1);
            nextButton.setTouchableRect(0, -0.1f, 1.2f, 1.2f);
            previousButton = new ZaltevikGUIImageButton(false, mPanelScroll, new Vector2(0.02f, 0.5f), 0.1f,  ZaltevikTextureManager.GetTexture("BtnWorld/btn_scroll_previous"), null, onPreviousPressed, 1);
            previousButton.setTouchableRect(-0.2f, -0.1f, 1.2f, 1.2f);
            // The window starts at world 0, so there is nothing to scroll back to.
            previousButton.setVisible(false);
            
            createWorldButton(0, new Vector2(0, 0.45f), 0.24f);
            createWorldButton(1, new Vector2(0.17f, 0.45f), 0.24f);
            createWorldButton(2, new Vector2(0.34f, 0.45f), 0.24f);

			mIButtonBack = new ZaltevikGUIImageButton(false, null, new Vector2(0.03f, 0.03f), 0.1f, textureButtonBack, textureButtonBackPressed, onBackButtonPressed);
			
			updateWorldSelectionScreen();
	    }
		
	    /// <summary>
	    /// Moves the window one world left. The next arrow is shown again after any move, and this
	    /// arrow is hidden once the first slot shows world 0.
	    /// </summary>
	    public void onPreviousPressed(object _command) {
	    	if (worldPosition > 0) {
	    		worldPosition--;
	    		updateWorlButtonTextures();
				nextButton.setVisible(true);
	    	}
	    	if (worldPosition == 0) {
	    		previousButton.setVisible(false);
	    	}
	    }
	    
	    public void onNextPressed(object _command) {
	    	// Moves right only while a world remains beyond the last slot. With 5 worlds,
	    	// worldPosition goes up to 2, where 2 + 3 equals 5 and the next arrow is hidden.
	    	if (worldPosition + NB_ITEM_TO_DISPLAY < textureWorld.Length) {
	    		worldPosition++;
	    		updateWorlButtonTextures();
				previousButton.setVisible(true);
	    	}
	    	if (worldPosition + NB_ITEM_TO_DISPLAY == textureWorld.Length) {
	    		nextButton.setVisible(false);
	    	}
	    }
	    
	    /// <summary>
	    /// Rebinds each slot to world i + worldPosition after a scroll. It swaps the button's
	    /// command and textures and the locked sprite's texture, then applies the same
	    /// locked/unlocked rule and labels as updateWorldSelectionScreen.
	    /// </summary>
	    private void updateWorlButtonTextures() {
	    	for (int i = 0 ; i < NB_ITEM_TO_DISPLAY; i++) {
	    		if (i + worldPosition >= ZaltevikGameManager.NB_WORLD) {
	    			worldDisabledSprite[i].setTexture(textureWorld[i + worldPosition]);
	    			worldIButton[i].setVisible(false);
	    			nbStarPerWorldLabel[i].setVisible(false);
					nbTotalStarPerWorldLabel[i].setVisible(false);
					worldDisabledSprite[i].setVisible(true);
	    		} else {
					worldIButton[i].setCommand(i + worldPosition);
	    			worldIButton[i].setTextures(textureWorld[i + worldPosition], textureWorldPressed[i + worldPosition]);
	    			worldDisabledSprite[i].setTexture(textureWorldLocked[i + worldPosition]);
	    			// MAX_WORLD is read from PlayerPrefs again for each slot on every scroll.
	    			if (i + worldPosition <= PlayerPrefs.GetInt("MAX_WORLD", 0)) {
	    				worldIButton[i].setVisible(true);
						nbStarPerWorldLabel[i].setVisible(true);
						nbTotalStarPerWorldLabel[i].setVisible(false);
						nbStarPerWorldLabel[i].setText(PlayerPrefs.GetInt("WORLD" + (i + worldPosition + 1) + "_NB_STAR", 0) + "/" + (ZaltevikGameManager.NB_LEVEL_PER_WORLD * 3));
						worldDisabledSprite[i].setVisible(false);
					} else {
	    				worldIButton[i].setVisible(false);
						worldDisabledSprite[i].setVisible(true);
						nbStarPerWorldLabel[i].setVisible(false);
						nbTotalStarPerWorldLabel[i].setVisible(true);
						nbTotalStarPerWorldLabel[i].setText("" + (ZaltevikGameManager.NB_STAR_TO_UNLOCK_WORLD * (i + worldPosition)));
					}
	    		}
	    	}
	    }

	    /// <summary>
	    /// The command is the 0-based world index set on the slot button, and CURRENT_WORLD stores
	    /// it 1-based. The MenuLevel on the same GameObject is refreshed before the move so it
	    /// already shows the chosen world.
	    /// </summary>
	    public override void onWorldPressed(object _command) {
			int world = (int) _command;
			ZaltevikGameManager.CURRENT_WORLD = world + 1;
			
			GetComponent<MenuLevel>().updateLevelSelectionScreen();
			ZaltevikGUIMenu.instance.startMoveToScreen(screenName, ZaltevikMenuLevel.screenName);
	    }

	    /// <summary>
	    /// Only the scroll panel holding the arrows is drawn here.
	    /// </summary>
	    public override void drawScreen() {
			mPanelScroll.draw();
	    }

	    /// <summary>
	    /// Only the two arrows get touch processing here.
	    /// </summary>
	    public override void processTouch() {
			previousButton.processTouch();
			nextButton.processTouch();
	    }

}

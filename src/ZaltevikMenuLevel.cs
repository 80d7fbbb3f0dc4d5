using UnityEngine;
using System.Collections;
using zaltevik;


//
// Class Name: ZaltevikMenuLevel.
// Description: Base of the level selection screen. The subclass builds the widgets and draws the
// grid and the back button; this class touches them, draws the star, the labels and the account
// sync status, and fills the cells from PlayerPrefs.
//
public class ZaltevikMenuLevel : ZaltevikGUIMenuScreen {


	//
	// Public Properties
	//
	public static string screenName = null;
	
	/// <summary>
	/// Set before the main menu loads to open it straight onto this screen (read by the center
	/// screen's preInitScreen).
	/// </summary>
	public static bool jumpToLevel = false;
	
	
	//
	// Protected Properties
	//
	protected ZaltevikGUIPanel mPanel;
	
	/// <summary>
	/// One panel a level. Its children, in order: the level button, the locked cover, then the
	/// three stars (also in levelStars).
	/// </summary>
	protected ZaltevikGUIPanel[] panelFils;
	protected ZaltevikGUISprite[][] levelStars;
	
	protected ZaltevikGUISprite mSpriteStar;
	protected ZaltevikGUILabel mLabelNbStar;
	protected ZaltevikGUILabel mLabelWorld;
	protected ZaltevikGUISprite mStatusSprite;
	protected ZaltevikGUILabel mStatusLabel;
	protected ZaltevikGUIImageButton mIButtonBack;
	
	protected Texture2D textureButtonBack;
	protected Texture2D textureButtonBackPressed;
	protected Texture2D textureLevelStar;
	protected Texture2D textureLevelStarDisabled;
	
	// Account sync status textures. The normal one is also the synced one.
	protected Texture2D textureStatusNormal;
	protected Texture2D textureStatusLoading;
	protected Texture2D textureStatusError;
	protected Texture2D textureStatusNoAccount;
	
	protected bool useSoundForLevelButton = true;
	
	/// <summary>
	/// Set by a subclass whose initScreen builds all the widgets of the screen. The base has no
	/// design of its own, so nothing reads it.
	/// </summary>
	protected bool overrideLevelDesign = false;
	
	
	
	//
	// Public Functions
	//
	public override void preDefineScreen() {
		// The runtime type name is used, so a subclass registers under its own name.
		screenName = GetType().ToString();
		
		// Set the screen position: right of the world screen.
		setScreenPosition(2.0f, 0.0f);
		
		// The account data shows its sync status and refreshes this screen.
		ZaltevikAccountDataManager.instance.setMenuLevelSelection(this);
	}
	
	
	//
	// Set properties functions
	//
	
	/**
	 * Default call is in Level menu inside Define function
	 * Set the back button textures, the pressed one may be null
	 * ex:	setTextureButtonBack("btn_back", null);
	 */
	protected virtual void setTextureButtonBack(string _back, string _backPressed) {
		textureButtonBack = ZaltevikTextureManager.GetTexture(_back);
		textureButtonBackPressed = ZaltevikTextureManager.GetTexture(_backPressed);
	}
	
	/**
	 * Default call is in Level menu inside Define function
	 * Set the star textures of the cells, taken and not taken
	 * ex:	setTextureLevelStar("popups/img_level_star", "popups/img_level_star_disabled");
	 */
	protected virtual void setTextureLevelStar(string _star, string _starDisabled) {
		textureLevelStar = ZaltevikTextureManager.GetTexture(_star);
		textureLevelStarDisabled = ZaltevikTextureManager.GetTexture(_starDisabled);
	}
	
	
	public override void preInitScreen() {
		// The status textures are needed by initScreen, which builds the status sprite.
		textureStatusNormal = ZaltevikTextureManager.GetTexture("status_normal");
		textureStatusLoading = ZaltevikTextureManager.GetTexture("status_loading");
		textureStatusError = ZaltevikTextureManager.GetTexture("status_error");
		textureStatusNoAccount = ZaltevikTextureManager.GetTexture("status_no_account");
	}
	
	public override void postInitScreen() {
		// initScreen leaves the world label empty: set it now, for a menu that jumps straight to
		// this screen with no world pressed.
		updateLevelSelectionScreen();
		
		// The status widgets exist now: start the profile sync, which shows its status here.
		ZaltevikAccountDataManager.instance.StartGetProfile();
	}
	
	/// <summary>
	/// Refreshes the cells, the world's star count and the world label for CURRENT_WORLD.
	/// </summary>
	public void updateLevelSelectionScreen() {
		loadStatusTextures();
		
		mLabelNbStar.setText(PlayerPrefs.GetInt("WORLD" + ZaltevikGameManager.CURRENT_WORLD + "_NB_STAR", 0) + "/" + (ZaltevikGameManager.NB_LEVEL_PER_WORLD * 3));
		mLabelWorld.setText("WORLD " + ZaltevikGameManager.CURRENT_WORLD);
	}
	
	/// <summary>
	/// Shows the account sync status.
	/// </summary>
	public void setStatusTextAndTexture(ZaltevikAccountDataManager.STATUS _status) {
		switch (_status) {
		case ZaltevikAccountDataManager.STATUS.LOADING :
			mStatusSprite.setTexture(textureStatusLoading);
			mStatusLabel.setText("Loading...");
			break;
		case ZaltevikAccountDataManager.STATUS.DONE :
			mStatusSprite.setTexture(textureStatusNormal);
			mStatusLabel.setText("Synchronized");
			break;
		case ZaltevikAccountDataManager.STATUS.ERROR :
			mStatusSprite.setTexture(textureStatusError);
			mStatusLabel.setText("Connection error");
			break;
		case ZaltevikAccountDataManager.STATUS.NO_ACCOUNT :
			mStatusSprite.setTexture(textureStatusNoAccount);
			mStatusLabel.setText("No account");
			break;
		}
	}
	
	public virtual void onLevelPressed(object _command) {
	}
	
	
	//
	// Private Functions
	//
	
	/// <summary>
	/// Opens the cells of CURRENT_WORLD up to the level after WORLDwMAX_LEVEL, with their stars
	/// from WORLDwLEVELl_NB_STAR; the others show the locked cover only.
	/// </summary>
	protected void loadStatusTextures() {
		int maxLevel = PlayerPrefs.GetInt("WORLD" + ZaltevikGameManager.CURRENT_WORLD + "MAX_LEVEL", 0);
		
		for (int i = 0; i < panelFils.Length; i++) {
			// Cell i is level i + 1.
			bool open = i + 1 <= maxLevel + 1;
			int nbStar = PlayerPrefs.GetInt("WORLD" + ZaltevikGameManager.CURRENT_WORLD + "LEVEL" + (i + 1) + "_NB_STAR", 0);
			ArrayList children = panelFils[i].getChildren();
			
			((ZaltevikGUIImageButton)children[0]).setVisible(open);
			((ZaltevikGUISprite)children[1]).setVisible(!open);
			for (int j = 0; j < levelStars[i].Length; j++) {
				levelStars[i][j].setTexture(j < nbStar ? textureLevelStar : textureLevelStarDisabled);
				levelStars[i][j].setVisible(open);
			}
		}
	}
	
	/// <summary>
	/// The cells' callback: the button sound where useSoundForLevelButton, then onLevelPressed.
	/// </summary>
	protected void preOnLevelPressed(object _command) {
		if (useSoundForLevelButton) {
			// Play sound.
			ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
		}
		
		onLevelPressed(_command);
	}
	
	
	//
	// Draw & Events methods
	//
	public override void postDrawScreen() {
		mSpriteStar.draw();
		mLabelNbStar.draw();
		mLabelWorld.draw();
		mStatusSprite.draw();
		mStatusLabel.draw();
	}
	
	public override void preProcessTouch() {
		mPanel.processTouch();
		mIButtonBack.processTouch();
	}
}

using UnityEngine;
using zaltevik;


//
// Class Name: ZaltevikMenuWorld.
// Description: Base of the world selection screen. The subclass builds the widgets, this class
// draws and touches the world buttons (in mPanel), the back button, the star and the total label.
//
public class ZaltevikMenuWorld : ZaltevikGUIMenuScreen {


	//
	// Public Properties
	//
	public static string screenName = null;
	
	/// <summary>
	/// Set before the main menu loads to open it straight onto this screen (read by the center
	/// screen's preInitScreen).
	/// </summary>
	public static bool jumpToWorld = false;
	
	
	//
	// Protected Properties
	//
	protected ZaltevikGUIPanel mPanel;
	protected ZaltevikGUILabel mLabelTotalStar;
	protected ZaltevikGUISprite mSpriteStar;
	protected ZaltevikGUIImageButton mIButtonBack;
	
	protected Texture2D textureButtonBack;
	protected Texture2D textureButtonBackPressed;
	protected Texture2D textureLevelStar;
	protected Color[] textWorldColor;
	
	/// <summary>
	/// Set by a subclass whose initScreen builds all the widgets of the screen. The base has no
	/// design of its own, so nothing reads it.
	/// </summary>
	protected bool overrideWorldDesign = false;
	
	
	
	//
	// Public Functions
	//
	public override void preDefineScreen() {
		// The runtime type name is used, so a subclass registers under its own name.
		screenName = GetType().ToString();
		
		// Set the screen position: right of the center screen.
		setScreenPosition(1.0f, 0.0f);
		
		// The account data refreshes this screen once the profile is loaded.
		ZaltevikAccountDataManager.instance.setMenuWorldSelection(this);
	}
	
	
	//
	// Set properties functions
	//
	
	/**
	 * Default call is in World menu inside Define function
	 * Set the back button textures, the pressed one may be null
	 * ex:	setTextureButtonBack("btn_back", null);
	 */
	protected virtual void setTextureButtonBack(string _back, string _backPressed) {
		textureButtonBack = ZaltevikTextureManager.GetTexture(_back);
		textureButtonBackPressed = ZaltevikTextureManager.GetTexture(_backPressed);
	}
	
	/**
	 * Default call is in World menu inside Define function
	 * Set the star texture shown beside the total
	 * ex:	setTextureLevelStar("popups/img_level_star");
	 */
	protected virtual void setTextureLevelStar(string _star) {
		textureLevelStar = ZaltevikTextureManager.GetTexture(_star);
	}
	
	/**
	 * Default call is in World menu inside Define function
	 * Set the colors of the world texts
	 * ex:	setTextWorldColor(new Color[]{Color.black, Color.white});
	 */
	protected virtual void setTextWorldColor(Color[] _colors) {
		textWorldColor = _colors;
	}
	
	
	/// <summary>
	/// Refreshes the screen from PlayerPrefs (the account data calls it after a profile load).
	/// </summary>
	public virtual void updateWorldSelectionScreen() {
	}
	
	public virtual void onWorldPressed(object _command) {
	}
	
	
	//
	// Private Functions
	//
	
	/// <summary>
	/// The world buttons' callback: onWorldPressed.
	/// </summary>
	protected void preOnWorldPressed(object _command) {
		onWorldPressed(_command);
	}
	
	
	//
	// Draw & Events methods
	//
	public override void postDrawScreen() {
		mPanel.draw();
		mSpriteStar.draw();
		mLabelTotalStar.draw();
		mIButtonBack.draw();
	}
	
	public override void preProcessTouch() {
		mPanel.processTouch();
		mIButtonBack.processTouch();
	}
}

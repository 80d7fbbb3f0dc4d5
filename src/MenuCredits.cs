/*
 * Gives the credits screen a single back button, created, drawn and touched through the pre- and
 * post-screen hooks rather than the main ones.
 */
using UnityEngine;
using zaltevik;

public class MenuCredits : ZaltevikGUIMenuScreen
{
	public static string	screenName;

    private ZaltevikGUIImageButton mIButtonBack;
	
	public override void	preDefineScreen()
	{
        screenName = GetType().ToString();
		setScreenPosition(0, -1);
	}
	
    public override void preInitScreen() 
    {
        // Uses separate normal and pressed textures.
        mIButtonBack = new ZaltevikGUIImageButton(true, null, new Vector2(0.015f, 0.01f), 0.2f, ZaltevikTextureManager.GetTexture("BtnShop/btn_back"), ZaltevikTextureManager.GetTexture("BtnShop/btn_back_pressed"), onBackButtonPressed);
    }
    
	public override void	postDrawScreen()
	{
        mIButtonBack.draw();
	}
	
	public override void	preProcessTouch()
	{
        mIButtonBack.processTouch();
	}
}

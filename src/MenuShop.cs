/*
 * Builds and runs a three-tab shop screen: an item tab where an angel or a demon buys and equips
 * head and body outfits, a buy-coins tab that opens in-app purchase dialogs for coin packs and
 * donations, and a tab for removing ads with coins or earning coins by rating, sharing and
 * achievements. preInitScreen builds every panel once, and the tab handlers afterwards only switch
 * which panel is visible. Item state lives on the shared ShopItem objects and in ShopItemManager's
 * four equipped textures, and each change to them is followed by
 * updateHeadBodyImageButtonTextures, which redraws the four visible slots and the preview sprites.
 * Coin balances go through CoinManager, and one-off rewards are remembered as PlayerPrefs flags.
 * Popups wait off screen above the shop, slide in on demand, and while one is visible it alone
 * receives touches.
 */
using UnityEngine;
using System.Collections;
using zaltevik;

/// <summary>
/// Overrides hooks of ZaltevikGUIMenuScreen; postDrawScreen and preProcessTouch dereference panels
/// that only preInitScreen creates, so preInitScreen must have run before either of them is called.
/// </summary>
public class MenuShop : ZaltevikGUIMenuScreen
{
    /// <summary>
    /// Root panel of the shop. The tab panels, the not-enough-coins popup and the coin-won popup
    /// are its children, so drawing it or passing it touches reaches all of them.
    /// </summary>
    private ZaltevikGUIPanel mPanel;
    private ZaltevikGUIPanel mPanelItem;
    private ZaltevikGUIPanel mPanelBuyCoins;
    private ZaltevikGUIPanel mPanelNoMoreAds;
    private ZaltevikGUIPanel mPanelHead;
    private ZaltevikGUIPanel mPanelBody;
    /// <summary>
    /// Shown when a price exceeds the balance, both for outfits and for the ad-removal button; it
    /// waits above the screen until MoveBackInside slides it in.
    /// </summary>
    private ZaltevikGUIPanel mPopupNotEnoughCoinsPanel;
    private ZaltevikGUIPanel mPanelBuyCoins1;
    private ZaltevikGUIPanel mPanelBuyCoins2;
    private ZaltevikGUIPanel mPanelDonate;
    /// <summary>
    /// Reward popup whose child at index 1 is the label that displayCoinWonResultPopup rewrites
    /// with the amount won.
    /// </summary>
    private ZaltevikGUIPanel mPanelCoinWonResult;
    private ZaltevikGUIPanel mPanel1;
    private ZaltevikGUIPanel mPanel2;
    private ZaltevikGUIPanel mPanel3;
    /// <summary>
    /// Donation tier popup, a child of the buy-coins panel rather than of mPanel, parked above the
    /// screen until the donate button is pressed.
    /// </summary>
    private ZaltevikGUIPanel mPopupPanel;

    private ZaltevikGUIImageButton mItemButton;
    private ZaltevikGUIImageButton mBuyCoinsButton;
    private ZaltevikGUIImageButton mNoMoreAdsButton;
    /// <summary>
    /// Per-slot coin buttons of the body row, indexed by slot 0 to NB_ITEM_TO_DISPLAY - 1 and not
    /// by item.
    /// </summary>
    private ZaltevikGUIImageButton[] mItemBodyButton = new ZaltevikGUIImageButton[NB_ITEM_TO_DISPLAY];
    private ZaltevikGUIImageButton[] mItemHeadButton = new ZaltevikGUIImageButton[NB_ITEM_TO_DISPLAY];
    private ZaltevikGUIImageButton mNextHead;
    private ZaltevikGUIImageButton mNextBody;
    private ZaltevikGUIImageButton mPreviousHead;
    private ZaltevikGUIImageButton mPreviousBody;
    private ZaltevikGUIImageButton mIButtonBack;
    private ZaltevikGUIImageButton mDressUpAngel;
    private ZaltevikGUIImageButton mDressUpDemon;
    /// <summary>
    /// Price labels per slot; updateHeadBodyImageButtonTextures writes a price into them only while
    /// the item in that slot is not bought, and empties them otherwise.
    /// </summary>
    private ZaltevikGUILabel[] mItemHeadNbCoinsLabel = new ZaltevikGUILabel[NB_ITEM_TO_DISPLAY];
    private ZaltevikGUILabel[] mItemBodyNbCoinsLabel = new ZaltevikGUILabel[NB_ITEM_TO_DISPLAY];
    private ZaltevikGUISprite mSpriteAngel;
    private ZaltevikGUISprite mSpriteHead;
    private ZaltevikGUISprite mSpriteBody;
    private ZaltevikGUISprite[] mBgItem = new ZaltevikGUISprite[NB_ITEM_TO_DISPLAY];
    private ZaltevikGUILabel totalCoinsLabel;
    /// <summary>
    /// Item picture buttons per slot; touching one previews its outfit on the character and
    /// releasing it restores the equipped outfit.
    /// </summary>
    private ZaltevikGUIImageButton[] mItemHead = new ZaltevikGUIImageButton[NB_ITEM_TO_DISPLAY];
    private ZaltevikGUIImageButton[] mItemBody = new ZaltevikGUIImageButton[NB_ITEM_TO_DISPLAY];

    /// <summary>
    /// Slots per row. Both outfit lists must hold at least this many items, because slot i always
    /// reads list entry position + i when building and refreshing a row.
    /// </summary>
    private const int NB_ITEM_TO_DISPLAY = 4;
    /// <summary>
    /// Chooses which half of ShopItemManager's textures and which pair of equip trackers the item
    /// handlers read and write: the angel's when true, the demon's when false.
    /// </summary>
    private bool isAngelSelected = true;

    /// <summary>
    /// Index in the current outfit list of the item shown in the first slot; the arrow handlers
    /// keep it between 0 and list count minus NB_ITEM_TO_DISPLAY.
    /// </summary>
    private int headItemPosition = 0;
    private int bodyItemPosition = 0;

    /// <summary>
    /// Rebuilt on every angel or demon switch from that character's outfit list, keeping only items
    /// that are not square; the slots read them page by page.
    /// </summary>
    private System.Collections.ArrayList shopItemHeadArray = new System.Collections.ArrayList();
    private System.Collections.ArrayList shopItemBodyArray = new System.Collections.ArrayList();

    /// <summary>
    /// Item currently equipped per character and body part, so equipping another item can set this
    /// one back to bought. They stay set across character switches because each character has its
    /// own pair.
    /// </summary>
    private ShopItem lastAngelBodyEquipedItem = null;
    private ShopItem lastAngelHeadEquipedItem = null;
    private ShopItem lastDemonBodyEquipedItem = null;
    private ShopItem lastDemonHeadEquipedItem = null;

    private Texture2D mLastHeadTexutre;
    private Texture2D mLastBodyTexutre;

    /// <summary>
    /// Labels and coin sprites of the three one-off rewards; updateShopSocialFeatures hides the
    /// sprite and writes DONE once the matching PlayerPrefs flag is 1.
    /// </summary>
    private ZaltevikGUILabel mRatingLabel;
    private ZaltevikGUILabel mFacebookLabel;
    private ZaltevikGUILabel mTwitterLabel;
    private ZaltevikGUISprite mRatingCoins;
    private ZaltevikGUISprite mFacebookCoins;
    private ZaltevikGUISprite mTwitterCoins;

    /// <summary>
    /// Kept as a field because updateShopSocialFeatures swaps its textures and removes its callback
    /// once ads have been removed.
    /// </summary>
    private ZaltevikGUIImageButton btnUse10000Coins;

    /// <summary>
    /// Static so other screens can name this one when navigating; it is filled in by
    /// preDefineScreen.
    /// </summary>
    public static string screenName = null;

    public static bool jumpToShop = false;

    public override void preDefineScreen()
    {
        // Uses the runtime type name as this screen's identifier, which onBtnCompleteAchievements
        // also passes as the source screen when moving to the achievements screen.
        screenName = this.GetType().ToString();
        setScreenPosition(0, -1);
    }

    public override void preInitScreen()
    {
        mPanel = new ZaltevikGUIPanel(true, new Vector2(0, 0.07f), Vector2.one);
        ZaltevikGUISprite spriteCoin = new ZaltevikGUISprite(false, mPanel, new Vector2(0.9f, -0.03f), 0.05f, ZaltevikTextureManager.GetTexture("sprite_coin"));
        // Shows the balance read once at build time; every later change to the coin count has to
        // be followed by updateTotalCoinsLabel to keep the text current.
        totalCoinsLabel = new ZaltevikGUILabel(mPanel, new Vector2(0.5f, -0.5f), new Vector2(0.4f, 1), "Total: " + CoinManager.getCoinCount(), ZaltevikGUILabel.LabelSize.BIG);
        totalCoinsLabel.setTextColor(Color.black);
        totalCoinsLabel.setTextAnchor(TextAnchor.MiddleRight);
        new ZaltevikGUISprite(true, mPanel, new Vector2(-0.3f, 0f), 1.6f, ZaltevikTextureManager.GetTexture("BtnShop/background_boutique"));
        // Tab button for the item tab; its starting textures are replaced right away by
        // onItemTabPressed later in this method, which marks it as the active tab.
        mItemButton = new ZaltevikGUIImageButton(true, mPanel, new Vector2(-0.17f, 0.029f), 0.6f, ZaltevikTextureManager.GetTexture("BtnShop/btn_items_off"), ZaltevikTextureManager.GetTexture("BtnShop/btn_items_off"), new ZaltevikGUIImageButton.buttonPressedCB(onItemTabPressed), 0);
        mItemButton.setTouchableRect(0.38f, 0.2f, 0.25f, 0.55f);
        mBuyCoinsButton = new ZaltevikGUIImageButton(true, mPanel, new Vector2(-0.034f, 0.012f), 0.6f, ZaltevikTextureManager.GetTexture("BtnShop/btn_buy_coins"), ZaltevikTextureManager.GetTexture("BtnShop/btn_buy_coins_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBuyCoinsTabPressed), 0);
        mBuyCoinsButton.setTouchableRect(0.4f, 0.25f, 0.24f, 0.55f);
        mNoMoreAdsButton = new ZaltevikGUIImageButton(true, mPanel, new Vector2(0.142f, 0.012f), 0.6f, ZaltevikTextureManager.GetTexture("BtnShop/btn_no_more_ads"), ZaltevikTextureManager.GetTexture("BtnShop/btn_no_more_ads_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onNoMoreAdsTabPressed), 0);
        mNoMoreAdsButton.setTouchableRect(0.35f, 0.3f, 0.35f, 0.55f);

        // Order matters here: the item interface reads the dress-up and arrow buttons it creates
        // itself, and the calls further down toggle and update widgets from all three interfaces,
        // so these must all run first.
        InitBuyCoinsInterface();
        InitItemInterface();
        InitNoMoreAdsInterface();
        //Result Coins
        mPanelCoinWonResult = new ZaltevikGUIPanel(true, mPanel, new Vector2(0.05f, 0.4f), new Vector2(0.6f, 0.6f));
        new ZaltevikGUISprite(true, mPanelCoinWonResult, new Vector2(0.0f, -0.25f), 1.5f, ZaltevikTextureManager.GetTexture("BtnShop/background_popup"));
        // Left empty here; displayCoinWonResultPopup writes "+" and the amount into it each time
        // the popup is shown.
        ZaltevikGUILabel labelCoinWon = new ZaltevikGUILabel(mPanelCoinWonResult, new Vector2(0.4f, 0.07f), new Vector2(0.4f, 0.5f), string.Empty, ZaltevikGUILabel.LabelSize.BIG);
        labelCoinWon.setTextColor(Color.yellow);
        labelCoinWon.setTextAnchor(TextAnchor.MiddleRight);
        new ZaltevikGUISprite(true, mPanelCoinWonResult, new Vector2(0.25f, -0.25f), 1f, ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/img_popup_donate_illustration"));
        ZaltevikGUISprite spriteCoinWon = new ZaltevikGUISprite(false, mPanelCoinWonResult, new Vector2(0.8f, 0.26f), 0.09f, ZaltevikTextureManager.GetTexture("sprite_coin"));
        ZaltevikGUIImageButton donationOkBtn = new ZaltevikGUIImageButton(true, mPanelCoinWonResult, new Vector2(1.15f, -0.3f), 0.1f, ZaltevikTextureManager.GetTexture("BtnShop/btn_close"), ZaltevikTextureManager.GetTexture("BtnShop/btn_close_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBtnCloseDonationResult), 0);
        // Moves the popup out above the screen so it starts hidden; MoveBackInside later brings it
        // back.
        mPanelCoinWonResult.setOutside(ZaltevikGUIWidget.DIRECTION.TOP);
        //----------Pop up not enough coins
        mPopupNotEnoughCoinsPanel = new ZaltevikGUIPanel(true, mPanel, new Vector2(0.05f, 0.4f), new Vector2(0.6f, 0.6f));
        new ZaltevikGUISprite(true, mPopupNotEnoughCoinsPanel, new Vector2(0.0f, -0.25f), 1.5f, ZaltevikTextureManager.GetTexture("BtnShop/background_popup"));
        new ZaltevikGUISprite(true, mPopupNotEnoughCoinsPanel, new Vector2(0.0f, -0.25f), 1.5f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_not_enough_coins"));
        ZaltevikGUIImageButton mOkButton = new ZaltevikGUIImageButton(true, mPopupNotEnoughCoinsPanel, new Vector2(1.15f, -0.3f), 0.1f, ZaltevikTextureManager.GetTexture("BtnShop/btn_close"), ZaltevikTextureManager.GetTexture("BtnShop/btn_close_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onOkPressed), 0);
        // Parked above the screen like the other popups; onOkPressed slides it back out.
        mPopupNotEnoughCoinsPanel.setOutside(ZaltevikGUIWidget.DIRECTION.TOP);
        // Selects the item tab as the starting tab by showing the item panel and hiding the other
        // two, which needs all three panels built above.
        onItemTabPressed(null);
        // Marks rewards already collected in earlier sessions as DONE, and locks the ad-removal
        // button if ads are already removed.
        updateShopSocialFeatures();

        mPanelNoMoreAds.setVisible(false);
        mPanelBuyCoins.setVisible(false);

        // Has no parent panel, so it is drawn and given touches on its own in postDrawScreen and
        // preProcessTouch, outside the popup routing.
        mIButtonBack = new ZaltevikGUIImageButton(true, null, new Vector2(0.015f, 0.01f), 0.2f, ZaltevikTextureManager.GetTexture("BtnShop/btn_back"), ZaltevikTextureManager.GetTexture("BtnShop/btn_back_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBackButtonPressed));
    }

    void InitBuyCoinsInterface()
    {
        // Buy-coins tab: two rows of coin packs above a donation strip, plus the donation popup
        // that slides in over them.
        mPanelBuyCoins = new ZaltevikGUIPanel(true, mPanel, new Vector2(0.1f, 0.1f), new Vector2(0.8f, 0.8f));
        mPanelBuyCoins1 = new ZaltevikGUIPanel(true, mPanelBuyCoins, new Vector2(0.05f, 0.1f), new Vector2(0.9f, 0.29f));
        mPanelBuyCoins2 = new ZaltevikGUIPanel(true, mPanelBuyCoins, new Vector2(0.05f, 0.4f), new Vector2(0.9f, 0.29f));
        new ZaltevikGUISprite(true, mPanelBuyCoins1, new Vector2(-0.38f, -0.2f), 1.75f, ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/img_rectangle_01"));
        new ZaltevikGUISprite(true, mPanelBuyCoins2, new Vector2(-0.38f, -0.2f), 1.75f, ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/img_rectangle_01"));

        // Five coin pack cells: two in the first row and three in the second, each a third of the
        // row wide.
        ZaltevikGUIPanel[] mPanelCoins = new ZaltevikGUIPanel[5];
        mPanelCoins[0] = new ZaltevikGUIPanel(true, mPanelBuyCoins1, new Vector2(0.2f, 0f), new Vector2(0.33f, 1f));
        mPanelCoins[1] = new ZaltevikGUIPanel(true, mPanelBuyCoins1, new Vector2(0.6f, 0f), new Vector2(0.33f, 1f));
        mPanelCoins[2] = new ZaltevikGUIPanel(true, mPanelBuyCoins2, new Vector2(0.03f, 0f), new Vector2(0.33f, 1f));
        mPanelCoins[3] = new ZaltevikGUIPanel(true, mPanelBuyCoins2, new Vector2(0.39f, 0f), new Vector2(0.33f, 1f));
        mPanelCoins[4] = new ZaltevikGUIPanel(true, mPanelBuyCoins2, new Vector2(0.75f, 0f), new Vector2(0.33f, 1f));

        for(int i = 0; i < mPanelCoins.Length; i++)
        {
            new ZaltevikGUISprite(false, mPanelCoins[i], new Vector2(-0.5f, 0.09f), 1.6f, ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/btn_coin_" + (i + 1)));
            // The command i + 1, from 1 to 5, tells onBuyCoinsPressed which pack was tapped, and
            // it matches the btn_coin_ image number drawn in the same cell.
            new ZaltevikGUIImageButton(false, mPanelCoins[i], new Vector2(0.18f, 0.3f), 0.41f, ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/btn_buy"), ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/btn_buy_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBuyCoinsPressed), i + 1);
        }

        mPanelDonate = new ZaltevikGUIPanel(true, mPanelBuyCoins, new Vector2(0.1f, 0.72f), new Vector2(0.9f, 0.22f));
        new ZaltevikGUISprite(true, mPanelDonate, new Vector2(-0.05f, -0.15f), 1f, ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/img_rectangle_02"));
        // Opens the donation popup through onDonatePressed; it has no pressed texture.
        ZaltevikGUIImageButton btnDonateBtn = new ZaltevikGUIImageButton(true, mPanelDonate, new Vector2(0.42f, -0.11f), 0.45f, ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/btn_donate"), null, new ZaltevikGUIImageButton.buttonPressedCB(onDonatePressed), 0);
        btnDonateBtn.setTouchableRect(0.2f, 0f, 0.6f, 1);
        new ZaltevikGUISprite(true, mPanelDonate, new Vector2(-0.12f, -0.4f), 0.75f, ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/img_donate_random_coins"));

        // Popup with three donation tiers and a close button; each tier opens its own in-app
        // product and closes the popup.
        mPopupPanel = new ZaltevikGUIPanel(true, mPanelBuyCoins, new Vector2(0.0f, 0.4f), new Vector2(1f, 0.8f));
        new ZaltevikGUISprite(true, mPopupPanel, new Vector2(-0.15f, -0.25f), 1.3f, ZaltevikTextureManager.GetTexture("BtnShop/background_popup"));
        ZaltevikGUIImageButton btnKidsDonationBtn = new ZaltevikGUIImageButton(true, mPopupPanel, new Vector2(0.04f, -0.2f), 0.58f, ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/btn_kids_donation"), ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/btn_kids_donation_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBtnKidsDonation), 0);
        btnKidsDonationBtn.setTouchableRect(0.25f, 0.28f, 0.5f, 0.55f);
        ZaltevikGUIImageButton btnRegularDonationBtn = new ZaltevikGUIImageButton(true, mPopupPanel, new Vector2(0.37f, -0.2f), 0.58f, ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/btn_regular_donation"), ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/btn_regular_donation_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBtnRegularDonation), 0);
        btnRegularDonationBtn.setTouchableRect(0.25f, 0.28f, 0.5f, 0.55f);
        ZaltevikGUIImageButton btnAwesomeDonationBtn = new ZaltevikGUIImageButton(true, mPopupPanel, new Vector2(0.2f, 0.1f), 0.58f, ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/btn_awesome_donation"), ZaltevikTextureManager.GetTexture("BtnShop/BtnBuyCoins/btn_awesome_donation_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBtnAwesomeDonation), 0);
        btnAwesomeDonationBtn.setTouchableRect(0.25f, 0.28f, 0.5f, 0.55f);
        ZaltevikGUIImageButton btnCloseDonationBtn = new ZaltevikGUIImageButton(true, mPopupPanel, new Vector2(0.84f, -0.29f), 0.1f, ZaltevikTextureManager.GetTexture("BtnShop/btn_close"), ZaltevikTextureManager.GetTexture("BtnShop/btn_close_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBtnCloseDonation), 0);
        btnCloseDonationBtn.setTouchableRect(0.2f, 0.2f, 0.8f, 0.65f);
        // Parked above the screen until onDonatePressed slides it in.
        mPopupPanel.setOutside(ZaltevikGUIWidget.DIRECTION.TOP);
    }

    void InitItemInterface()
    {
        // Item tab: the character preview on the left, the head row above and the body row below,
        // each row with arrows for paging.
        mPanelItem = new ZaltevikGUIPanel(true, mPanel, new Vector2(0.35f, 0.1f), new Vector2(0.6f, 0.8f));
        mSpriteAngel = new ZaltevikGUISprite(true, mPanelItem, new Vector2(-0.43f, 0.13f), 0.5f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_angel"));

        // The head and body outfit sprites are drawn over the character sprite and start with the
        // angel's equipped textures, matching the angel being selected first.
        mSpriteHead = new ZaltevikGUISprite(true, mPanelItem, new Vector2(-0.68f, -0.155f), 1f, ShopItemManager.instance.angelHeadTexture);
        mSpriteBody = new ZaltevikGUISprite(true, mPanelItem, new Vector2(-0.68f, -0.151f), 1f, ShopItemManager.instance.angelBodyTexture);

        // The two dress-up buttons act as a toggle: the handler for the chosen character removes
        // its own callback and gives the other button its callback back.
        mDressUpAngel = new ZaltevikGUIImageButton(true, mPanelItem, new Vector2(-0.5f, 0.5f), 0.4f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_dress_up_your_angel"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_dress_up_your_angel_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onDressUpAngelPressed), 0);
        mDressUpAngel.setTouchableRect(0.25f, 0.35f, 0.52f, 0.25f);
        mDressUpDemon = new ZaltevikGUIImageButton(true, mPanelItem, new Vector2(-0.28f, 0.5f), 0.4f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_dress_up_your_demon_off"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_dress_up_your_demon_off"), new ZaltevikGUIImageButton.buttonPressedCB(onDressUpDemonPressed), 0);
        mDressUpDemon.setTouchableRect(0.25f, 0.35f, 0.52f, 0.25f);
        // Strips both outfits from the character that is currently selected, handled by
        // onBtnRemoveClothes.
        ZaltevikGUIImageButton btnRemoveClothes = new ZaltevikGUIImageButton(true, mPanelItem, new Vector2(-0.4f, 0.64f), 0.4f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_remove_clothes"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_remove_clothes_pressed"), onBtnRemoveClothes, 0);
        btnRemoveClothes.setTouchableRect(0.25f, 0.35f, 0.52f, 0.25f);

        mPreviousHead = new ZaltevikGUIImageButton(true, mPanelItem, new Vector2(-0.035f, 0.23f), 0.18f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_arrow_01"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_arrow_01_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onHeadPreviousPressed));
        mPreviousHead.setTouchableRect(0, -0.2f, 0.6f, 1.4f);
        mNextHead = new ZaltevikGUIImageButton(true, mPanelItem, new Vector2(0.81f, 0.23f), 0.18f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_arrow_02"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_arrow_02_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onHeadNextPressed));
        mNextHead.setTouchableRect(0.3f, -0.2f, 1.2f, 1.4f);
        mPreviousBody = new ZaltevikGUIImageButton(true, mPanelItem, new Vector2(-0.035f, 0.63f), 0.18f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_arrow_01"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_arrow_01_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBodyPreviousPressed));
        mPreviousBody.setTouchableRect(0, -0.2f, 0.6f, 1.4f);
        mNextBody = new ZaltevikGUIImageButton(true, mPanelItem, new Vector2(0.81f, 0.63f), 0.18f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_arrow_02"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_arrow_02_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBodyNextPressed));
        mNextBody.setTouchableRect(0.3f, -0.2f, 1.2f, 1.4f);

        // Fills shopItemHeadArray and shopItemBodyArray with the angel's items before the slot
        // loops below read them. Its own refresh calls return at once because mPanelHead and
        // mPanelBody are still null at this point.
        onDressUpAngelPressed(null);

        mPanelHead = new ZaltevikGUIPanel(true, mPanelItem, new Vector2(0.1f, 0.15f), new Vector2(0.8f, 0.4f));
        new ZaltevikGUISprite(true, mPanelHead, new Vector2(-0.275f, -0.135f), 1.5f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_rectangle"));
        new ZaltevikGUISprite(true, mPanelHead, new Vector2(-0.07f, -0.333f), 0.23f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_head"));
        // Splits the head panel's rect into NB_ITEM_TO_DISPLAY cells, one per slot.
        Rect[] headRects = ZaltevikGUIUtil.RectQuadrillageInRect(mPanelHead.rect, 1, NB_ITEM_TO_DISPLAY, 0f);
        ZaltevikGUIPanel[] headSlotPanels = new ZaltevikGUIPanel[NB_ITEM_TO_DISPLAY];
        for (int i = 0; i < headRects.Length; i++)
        {
            ShopItem shopItem = (ShopItem)shopItemHeadArray[i];
            // Each slot panel gets its children in this order: background sprite (0), item picture
            // button (1), coin/status button (2), price label (3).
            // updateHeadBodyImageButtonTextures reads children 1 and 2 by these positions, and
            // offsets slot panels by 2 for the rectangle and head sprites created before the loop.
            headSlotPanels[i] = new ZaltevikGUIPanel(true, mPanelHead, headRects[i]);
            mBgItem[i] = new ZaltevikGUISprite(true, headSlotPanels[i], new Vector2(-0.1f, -0f), 1f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/bg_item"));
            // The picture has no pressed texture and no press callback; it only previews the item
            // through the touched and released callbacks set next.
            mItemHead[i] = new ZaltevikGUIImageButton(true, headSlotPanels[i], new Vector2(-0.37f, -0.1f), 1.5f, shopItem.texture, null, null);
            mItemHead[i].setOnButtonTouched(new ZaltevikGUIImageButton.buttonPressedCB(onItemHeadTouched));
            mItemHead[i].setOnButtonReleased(new ZaltevikGUIImageButton.buttonPressedCB(onItemHeadReleased));
            // The command carries the ShopItem to onItemHeadTouched; each refresh replaces it with
            // whatever item the slot shows after paging.
            mItemHead[i].setCommand(shopItem);
            mItemHead[i].setTouchableRect(0.25f, 0.2f, 0.5f, 0.5f);
            // Buy, equip or selected button of the slot; the shopItem command set here is replaced
            // on every refresh.
            mItemHeadButton[i] = new ZaltevikGUIImageButton(true, headSlotPanels[i], new Vector2(-0.1f, 0.4f), 1, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_nbr_coin"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_nbr_coin_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onItemHeadPressed), shopItem);
            mItemHeadButton[i].setTouchableRect(0.1f, 0.3f, 0.8f, 0.4f);
            mItemHeadNbCoinsLabel[i] = new ZaltevikGUILabel(headSlotPanels[i], new Vector2(-0.45f, 0.17f), new Vector2(1f, 1f), shopItem.price.ToString(), ZaltevikGUILabel.LabelSize.SMALL);
            mItemHeadNbCoinsLabel[i].setTextColor(new Color(0.22f, 0.31f, 0.12f, 1));
            mItemHeadNbCoinsLabel[i].setTextAnchor(TextAnchor.MiddleRight);
        }
        // Now that the slots exist, fills them from the first page and rebinds each status
        // button's callback and command.
        updateHeadBodyImageButtonTextures(mPanelHead, true);

        mPanelBody = new ZaltevikGUIPanel(true, mPanelItem, new Vector2(0.1f, 0.565f), new Vector2(0.8f, 0.4f));
        new ZaltevikGUISprite(true, mPanelBody, new Vector2(-0.275f, -0.135f), 1.5f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_rectangle"));
        new ZaltevikGUISprite(true, mPanelBody, new Vector2(-0.07f, -0.333f), 0.23f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_body"));
        Rect[] bodyRects = ZaltevikGUIUtil.RectQuadrillageInRect(mPanelBody.rect, 1, NB_ITEM_TO_DISPLAY, 0f);
        ZaltevikGUIPanel[] bodySlotPanels = new ZaltevikGUIPanel[NB_ITEM_TO_DISPLAY];
        for (int i = 0; i < bodyRects.Length; i++)
        {
            ShopItem shopItem = (ShopItem)shopItemBodyArray[i];
            bodySlotPanels[i] = new ZaltevikGUIPanel(true, mPanelBody, bodyRects[i]);
            mBgItem[i] = new ZaltevikGUISprite(true, bodySlotPanels[i], new Vector2(-0.1f, -0f), 1f, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/bg_item"));
            // Same slot layout as the head row, so the child indices read during refresh hold for
            // both rows.
            mItemBody[i] = new ZaltevikGUIImageButton(true, bodySlotPanels[i], new Vector2(-0.54f, -0.29f), 1.85f, shopItem.texture, null, null);
            mItemBody[i].setOnButtonTouched(new ZaltevikGUIImageButton.buttonPressedCB(onItemBodyTouched));
            mItemBody[i].setOnButtonReleased(new ZaltevikGUIImageButton.buttonPressedCB(onItemBodyReleased));
            mItemBody[i].setCommand(shopItem);
            mItemBody[i].setTouchableRect(0.3f, 0.35f, 0.4f, 0.4f);
            // Created with onItemHeadPressed like the head row, but the refresh at the end of this
            // method rebinds every body status button to onItemBodyPressed before preInitScreen
            // returns.
            mItemBodyButton[i] = new ZaltevikGUIImageButton(true, bodySlotPanels[i], new Vector2(-0.1f, 0.4f), 1, ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_nbr_coin"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_nbr_coin_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onItemHeadPressed), shopItem);
            mItemBodyButton[i].setTouchableRect(0.1f, 0.3f, 0.8f, 0.4f);
            mItemBodyNbCoinsLabel[i] = new ZaltevikGUILabel(bodySlotPanels[i], new Vector2(-0.45f, 0.17f), new Vector2(1f, 1f), shopItem.price.ToString(), ZaltevikGUILabel.LabelSize.SMALL);
            mItemBodyNbCoinsLabel[i].setTextColor(new Color(0.22f, 0.31f, 0.12f, 1));
            mItemBodyNbCoinsLabel[i].setTextAnchor(TextAnchor.MiddleRight);
        }
        // Fills the body row and rebinds its status buttons to onItemBodyPressed.
        updateHeadBodyImageButtonTextures(mPanelBody, false);
    }

    void InitNoMoreAdsInterface()
    {
        // Full-size panel for the ad-removal and free-coins tab, holding three reward boxes and
        // two character pictures.
        mPanelNoMoreAds = new ZaltevikGUIPanel(true, mPanel, Vector2.zero, Vector2.one);
        mPanel1 = new ZaltevikGUIPanel(true, mPanelNoMoreAds, new Vector2(0.1f, 0.12f), new Vector2(0.43f, 0.43f), false);
        new ZaltevikGUISprite(true, mPanel1, new Vector2(0.28f, -0.02f), 0.7f, ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/img_rectangle_01"));
        mRatingCoins = new ZaltevikGUISprite(true, mPanel1, new Vector2(0.7f, 0.77f), 0.09f, ZaltevikTextureManager.GetTexture("sprite_coin"));
        // The 150 shown here matches the coins onBtnRateTheGame awards; updateShopSocialFeatures
        // replaces the text with DONE once the reward has been taken.
        mRatingLabel = new ZaltevikGUILabel(mPanel1, new Vector2(0.08f, 0.31f), new Vector2(1f, 1f), "Win 150", ZaltevikGUILabel.LabelSize.MEDIUM);
        // Spends 10000 coins to remove ads; after that updateShopSocialFeatures turns it into a
        // done image that no longer reacts.
        btnUse10000Coins = new ZaltevikGUIImageButton(true, mPanel1, new Vector2(0.18f, 0.04f), 0.9f, ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/btn_use_10000_coins"), ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/btn_use_10000_coins_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBtnUse10000CoinsPressed), 0);
        btnUse10000Coins.setTouchableRect(0.15f, 0.2f, 0.7f, 0.65f);
        ZaltevikGUIImageButton btnRateGame = new ZaltevikGUIImageButton(true, mPanel1, new Vector2(0.18f, 0.41f), 0.9f, ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/btn_rate_the_game"), ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/btn_rate_the_game_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBtnRateTheGame), 0);
        btnRateGame.setTouchableRect(0.15f, 0.2f, 0.7f, 0.65f);

        mPanel2 = new ZaltevikGUIPanel(true, mPanelNoMoreAds, new Vector2(0.5f, 0.12f), new Vector2(0.43f, 0.43f), false);
        new ZaltevikGUISprite(true, mPanel2, new Vector2(0.15f, -0.02f), 0.7f, ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/img_rectangle_01"));
        mFacebookCoins = new ZaltevikGUISprite(true, mPanel2, new Vector2(0.6f, 0.39f), 0.09f, ZaltevikTextureManager.GetTexture("sprite_coin"));
        mTwitterCoins = new ZaltevikGUISprite(true, mPanel2, new Vector2(0.6f, 0.77f), 0.09f, ZaltevikTextureManager.GetTexture("sprite_coin"));
        // Both share rewards show 300; the texts change to DONE when the SHARE_FACEBOOK_DONE or
        // SHARE_TWITTER_DONE flag reads 1.
        mFacebookLabel = new ZaltevikGUILabel(mPanel2, new Vector2(-0.02f, -0.06f), new Vector2(1f, 1f), "Win 300", ZaltevikGUILabel.LabelSize.MEDIUM);
        mTwitterLabel = new ZaltevikGUILabel(mPanel2, new Vector2(-0.02f, 0.31f), new Vector2(1f, 1f), "Win 300", ZaltevikGUILabel.LabelSize.MEDIUM);
        // Only posts a share through ZaltevikSocialManager; this screen awards no coins for it.
        ZaltevikGUIImageButton btnShareOnFb = new ZaltevikGUIImageButton(true, mPanel2, new Vector2(0.05f, 0.04f), 0.9f, ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/btn_share_on_fb"), ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/btn_share_on_fb_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBtnShareOnFb), 0);
        btnShareOnFb.setTouchableRect(0.15f, 0.2f, 0.7f, 0.65f);
        ZaltevikGUIImageButton btnShareOnTw = new ZaltevikGUIImageButton(true, mPanel2, new Vector2(0.05f, 0.41f), 0.9f, ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/btn_share_on_tw"), ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/btn_share_on_tw_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBtnShareOnTw), 0);
        btnShareOnTw.setTouchableRect(0.15f, 0.2f, 0.7f, 0.65f);

        mPanel3 = new ZaltevikGUIPanel(true, mPanelNoMoreAds, new Vector2(0.28f, 0.49f), new Vector2(0.43f, 0.43f), false);
        new ZaltevikGUISprite(true, mPanel3, new Vector2(0.2f, -0.08f), 0.7f, ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/img_rectangle_02"));
        new ZaltevikGUISprite(true, mPanel3, new Vector2(0.1f, 0.42f), 0.9f, ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/img_win_free_coins"));
        // Sends the player to the achievements screen instead of awarding anything here.
        ZaltevikGUIImageButton btnCompleteAchievement = new ZaltevikGUIImageButton(true, mPanel3, new Vector2(0.12f, 0.08f), 0.85f, ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/btn_complete_achievements"), ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/btn_complete_achievements_pressed"), new ZaltevikGUIImageButton.buttonPressedCB(onBtnCompleteAchievements), 0);
        btnCompleteAchievement.setTouchableRect(0.17f, 0.15f, 0.65f, 0.72f);

        new ZaltevikGUISprite(true, mPanelNoMoreAds, new Vector2(0.02f, 0.39f), 0.41f, ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/img_angel"));
        new ZaltevikGUISprite(true, mPanelNoMoreAds, new Vector2(0.62f, 0.39f), 0.41f, ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/img_demon"));
    }

    /// <summary>
    /// Switches the item tab to the angel: swaps the preview picture and toggle buttons, rebuilds
    /// both outfit lists from the angel's items, resets paging and redraws both rows.
    /// </summary>
    void onDressUpAngelPressed( object _cmd )
    {
        mSpriteAngel.setTexture(ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_angel"));
        mDressUpAngel.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_dress_up_your_angel_off"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_dress_up_your_angel_off"));
        // Removing the callback makes a tap on the already active character do nothing, so the
        // lists and paging are not rebuilt for no reason.
        mDressUpAngel.setOnButtonPressed(null);
        mDressUpDemon.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_dress_up_your_demon"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_dress_up_your_demon_pressed"));
        mDressUpDemon.setOnButtonPressed(new ZaltevikGUIImageButton.buttonPressedCB(onDressUpDemonPressed));

        // Both lists are emptied first because they hold the previous character's items.
        shopItemHeadArray.Clear();
        shopItemBodyArray.Clear();
        for(int i = 0; i < ShopItemManager.instance.angelOutfitArray.Count; i++)
        {
            ShopItem shopItem = (ShopItem)ShopItemManager.instance.angelOutfitArray[i];
            // Square items are never listed in the shop rows.
            if(shopItem.isSquare)
                continue;
            if(shopItem.isHead)
            {
                shopItemHeadArray.Add(shopItem);
                // Remembers the item whose texture is the angel's current head texture so a later
                // equip can set it back to bought. If no item matches, the tracker keeps whatever
                // it held before.
                if(shopItem.texture == ShopItemManager.instance.angelHeadTexture)
                    lastAngelHeadEquipedItem = shopItem;
            } else
            {
                shopItemBodyArray.Add(shopItem);
                if(shopItem.texture == ShopItemManager.instance.angelBodyTexture)
                    lastAngelBodyEquipedItem = shopItem;
            }
        }

        // Returns to the first page, where only the next arrows are shown; the next arrows are
        // shown even when a list holds exactly NB_ITEM_TO_DISPLAY items.
        headItemPosition = 0;
        bodyItemPosition = 0;
        mNextHead.setVisible(true);
        mPreviousHead.setVisible(false);
        mNextBody.setVisible(true);
        mPreviousBody.setVisible(false);
        isAngelSelected = true;
        // Redraws both rows and the preview sprites for the angel; during the first call from
        // InitItemInterface these return at once because the panels are null.
        updateHeadBodyImageButtonTextures(mPanelHead, true);
        updateHeadBodyImageButtonTextures(mPanelBody, false);
    }

    /// <summary>
    /// Mirror of onDressUpAngelPressed for the demon, using demonOutfitArray, the demon textures
    /// and the demon trackers.
    /// </summary>
    void onDressUpDemonPressed( object _cmd )
    {
        mSpriteAngel.setTexture(ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/img_demon"));
        mDressUpDemon.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_dress_up_your_demon_off"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_dress_up_your_demon_off"));
        mDressUpDemon.setOnButtonPressed(null);
        mDressUpAngel.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_dress_up_your_angel"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_dress_up_your_angel_pressed"));
        mDressUpAngel.setOnButtonPressed(new ZaltevikGUIImageButton.buttonPressedCB(onDressUpAngelPressed));

        shopItemHeadArray.Clear();
        shopItemBodyArray.Clear();
        for(int i = 0; i < ShopItemManager.instance.demonOutfitArray.Count; i++)
        {
            ShopItem shopItem = (ShopItem)ShopItemManager.instance.demonOutfitArray[i];
            if(shopItem.isSquare)
                continue;
            if(shopItem.isHead)
            {
                shopItemHeadArray.Add(shopItem);
                if(shopItem.texture == ShopItemManager.instance.demonHeadTexture)
                    lastDemonHeadEquipedItem = shopItem;
            } else
            {
                shopItemBodyArray.Add(shopItem);
                if(shopItem.texture == ShopItemManager.instance.demonBodyTexture)
                    lastDemonBodyEquipedItem = shopItem;
            }
        }

        headItemPosition = 0;
        bodyItemPosition = 0;
        mNextHead.setVisible(true);
        mPreviousHead.setVisible(false);
        mNextBody.setVisible(true);
        mPreviousBody.setVisible(false);
        // From here on, equip and remove actions write the demon's textures and trackers.
        isAngelSelected = false;
        updateHeadBodyImageButtonTextures(mPanelHead, true);
        updateHeadBodyImageButtonTextures(mPanelBody, false);
    }

    /// <summary>
    /// Steps an item one status forward: unbought becomes bought if affordable, bought becomes
    /// equipped. For example, with a price of 200 and a balance of 500, the first press leaves 300
    /// coins and an equip button, and the second press equips it. Pressing an equipped item only
    /// redraws the row.
    /// </summary>
    void onItemHeadPressed( object _cmd )
    {
        ShopItem shopItem = (ShopItem)_cmd;
        switch(shopItem.status)
        {
            case ShopItem.Status.STATUS_NONE:
                // On failure the not-enough-coins popup slides in and the method returns without
                // changing status, coins or the row.
                if(CoinManager.isPurchasePossible(shopItem.price))
                {
                    //Analytics
                    ZaltevikAnalyticsManager.instance.TrackEvent("HeavenHell", ZaltevikWrapper.getInstance().getDeviceUDID() + "IBuy", "IBuy" + shopItem.key.Replace("_circle", string.Empty).Replace("_square", string.Empty), 0);
                    // Counts the purchase toward the buy-item achievement before the coins are
                    // taken.
                    AchievementBuyItem achievement = (AchievementBuyItem)AchievementManager.instance.achievementDictionnary[AchievementBuyItem.Key];
                    achievement.incrementCount();
                    // Buying does not equip: the item becomes bought, the price is taken and the
                    // balance label refreshed, and the player must press again to wear it.
                    shopItem.status = ShopItem.Status.STATUS_BOUGHT;
                    CoinManager.removeCoins(shopItem.price);
                    updateTotalCoinsLabel();
                } else
                {
                    StartCoroutine(mPopupNotEnoughCoinsPanel.MoveBackInside(1.5f, null, 0f, ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
                    return;
                }
                break;
            case ShopItem.Status.STATUS_BOUGHT:
                // Equipping also demotes the previously equipped item of the same character and
                // part, so at most one tracked item per part stays equipped.
                shopItem.status = ShopItem.Status.STATUS_EQUIPED;

                //Analytics
                ZaltevikAnalyticsManager.instance.TrackEvent("HeavenHell", ZaltevikWrapper.getInstance().getDeviceUDID() + "IEquip", "IEquip" + shopItem.key.Replace("_circle", string.Empty).Replace("_square", string.Empty), 0);

                if(isAngelSelected)
                {
                    // Writing the texture into ShopItemManager is what makes the preview sprites
                    // and the release handlers show the new outfit.
                    ShopItemManager.instance.angelHeadTexture = shopItem.texture;
                    if(lastAngelHeadEquipedItem != null)
                        lastAngelHeadEquipedItem.status = ShopItem.Status.STATUS_BOUGHT;
                    lastAngelHeadEquipedItem = shopItem;
                } else
                {
                    ShopItemManager.instance.demonHeadTexture = shopItem.texture;
                    if(lastDemonHeadEquipedItem != null)
                        lastDemonHeadEquipedItem.status = ShopItem.Status.STATUS_BOUGHT;
                    lastDemonHeadEquipedItem = shopItem;
                }
                break;
        }
        // Redraws only the head row, which also resets both preview sprites to the equipped
        // textures.
        updateHeadBodyImageButtonTextures(mPanelHead, true);
    }

    /// <summary>
    /// Body version of onItemHeadPressed, writing the body textures and trackers and redrawing the
    /// body row; the same 200-coin example applies.
    /// </summary>
    void onItemBodyPressed( object _cmd )
    {
        ShopItem shopItem = (ShopItem)_cmd;
        switch(shopItem.status)
        {
            case ShopItem.Status.STATUS_NONE:
                if(CoinManager.isPurchasePossible(shopItem.price))
                {
                    //Analytics
                    ZaltevikAnalyticsManager.instance.TrackEvent("HeavenHell", ZaltevikWrapper.getInstance().getDeviceUDID() + "IBuy", "IBuy" + shopItem.key.Replace("_circle", string.Empty).Replace("_square", string.Empty), 0);
                    AchievementBuyItem achievement = (AchievementBuyItem)AchievementManager.instance.achievementDictionnary[AchievementBuyItem.Key];
                    // Counts the purchase toward the buy-item achievement before the coins are
                    // taken.
                    achievement.incrementCount();
                    shopItem.status = ShopItem.Status.STATUS_BOUGHT;
                    CoinManager.removeCoins(shopItem.price);
                    updateTotalCoinsLabel();
                } else
                {
                    // Same early return as for heads: no status change and no redraw when the
                    // balance is too low.
                    StartCoroutine(mPopupNotEnoughCoinsPanel.MoveBackInside(1.5f, null, 0f, ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
                    return;
                }
                break;
            case ShopItem.Status.STATUS_BOUGHT:
                // Equipping a body item demotes the last equipped body item of the same character
                // back to bought.
                shopItem.status = ShopItem.Status.STATUS_EQUIPED;

                //Analytics
                ZaltevikAnalyticsManager.instance.TrackEvent("HeavenHell", ZaltevikWrapper.getInstance().getDeviceUDID() + "IEquip", "IEquip" + shopItem.key.Replace("_circle", string.Empty).Replace("_square", string.Empty), 0);

                if(isAngelSelected)
                {
                    ShopItemManager.instance.angelBodyTexture = shopItem.texture;
                    if(lastAngelBodyEquipedItem != null)
                        lastAngelBodyEquipedItem.status = ShopItem.Status.STATUS_BOUGHT;
                    lastAngelBodyEquipedItem = shopItem;
                } else
                {
                    ShopItemManager.instance.demonBodyTexture = shopItem.texture;
                    if(lastDemonBodyEquipedItem != null)
                        lastDemonBodyEquipedItem.status = ShopItem.Status.STATUS_BOUGHT;
                    lastDemonBodyEquipedItem = shopItem;
                }
                break;
        }
        // Redraws only the body row and the preview sprites.
        updateHeadBodyImageButtonTextures(mPanelBody, false);
    }

    /// <summary>
    /// Pages the head row back by one item; from position 1 it goes to 0, which hides the previous
    /// arrow, and the next arrow is shown again.
    /// </summary>
    void onHeadPreviousPressed( object _cmd )
    {
        if(headItemPosition > 0)
        {
            headItemPosition--;
            updateHeadBodyImageButtonTextures(mPanelHead, true);
            mNextHead.setVisible(true);
        }

        // Checked even when no step was taken, so a press at position 0 hides the arrow.
        if(headItemPosition == 0)
            mPreviousHead.setVisible(false);
    }

    /// <summary>
    /// Pages the head row forward by one item while another item lies past the last slot. With 6
    /// items, positions go 0, 1, 2; at 2 the last slot shows item 5, and since 2 + 4 equals 6 the
    /// next arrow is hidden.
    /// </summary>
    void onHeadNextPressed( object _cmd )
    {
        if(headItemPosition + NB_ITEM_TO_DISPLAY < shopItemHeadArray.Count)
        {
            headItemPosition++;
            updateHeadBodyImageButtonTextures(mPanelHead, true);
            mPreviousHead.setVisible(true);
        }

        // Equality rather than a greater-or-equal test, so the arrow hides exactly when the last
        // item reaches the last slot.
        if(headItemPosition + NB_ITEM_TO_DISPLAY == shopItemHeadArray.Count)
            mNextHead.setVisible(false);
    }

    /// <summary>
    /// Body-row version of onHeadPreviousPressed, driven by bodyItemPosition.
    /// </summary>
    void onBodyPreviousPressed( object _cmd )
    {
        if(bodyItemPosition > 0)
        {
            bodyItemPosition--;
            updateHeadBodyImageButtonTextures(mPanelBody, false);
            mNextBody.setVisible(true);
        }

        if(bodyItemPosition == 0)
            mPreviousBody.setVisible(false);
    }

    /// <summary>
    /// Body-row version of onHeadNextPressed; with 5 body items only one step is possible, after
    /// which 1 + 4 equals 5 and the arrow hides.
    /// </summary>
    void onBodyNextPressed( object _cmd )
    {
        if(bodyItemPosition + NB_ITEM_TO_DISPLAY < shopItemBodyArray.Count)
        {
            bodyItemPosition++;
            updateHeadBodyImageButtonTextures(mPanelBody, false);
            mPreviousBody.setVisible(true);
        }

        if(bodyItemPosition + NB_ITEM_TO_DISPLAY == shopItemBodyArray.Count)
            mNextBody.setVisible(false);
    }

    /// <summary>
    /// Redraws one row from its list and current page: sets each slot's picture, chooses buy, equip
    /// or selected textures from the item status, shows or clears the price, rebinds the status
    /// callback and both commands, then resets both preview sprites to the equipped textures.
    /// </summary>
    void updateHeadBodyImageButtonTextures( ZaltevikGUIPanel iPanel, bool iHead )
    {
        // Lets onDressUpAngelPressed call this during InitItemInterface before the row panels
        // exist.
        if(iPanel == null)
            return;
        for(int i = 0; i < NB_ITEM_TO_DISPLAY; i++)
        {
            ShopItem item = null;
            if(iHead)
                item = (ShopItem)shopItemHeadArray[headItemPosition + i];
            else
                item = (ShopItem)shopItemBodyArray[bodyItemPosition + i];

            // Child i + 2 of the row panel is slot i's panel, and its children 1 and 2 are the
            // picture and the status button, following the creation order in InitItemInterface.
            ZaltevikGUIImageButton itemImageButton = (ZaltevikGUIImageButton)((ZaltevikGUIPanel)iPanel.getChildren()[i + 2]).getChildren()[1];
            ZaltevikGUIImageButton itemStatusButton = (ZaltevikGUIImageButton)((ZaltevikGUIPanel)iPanel.getChildren()[i + 2]).getChildren()[2];

            itemImageButton.setTexture(item.texture);
            switch(item.status)
            {
                case ShopItem.Status.STATUS_NONE:
                    // Unbought items show the buy texture with no pressed texture, and their price
                    // in the slot label.
                    itemStatusButton.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_buy"), null);
                    if(iHead)
                        mItemHeadNbCoinsLabel[i].setText(item.price.ToString());
                    else
                        mItemBodyNbCoinsLabel[i].setText(item.price.ToString());
                    break;
                // Bought items show the equip button and an empty price label.
                case ShopItem.Status.STATUS_BOUGHT:
                    itemStatusButton.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_equip"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_equip_pressed"));
                    if(iHead)
                        mItemHeadNbCoinsLabel[i].setText(string.Empty);
                    else
                        mItemBodyNbCoinsLabel[i].setText(string.Empty);
                    break;
                // Equipped items use one texture for both states.
                case ShopItem.Status.STATUS_EQUIPED:
                    itemStatusButton.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_selected"), ZaltevikTextureManager.GetTexture("BtnShop/BtnItem/btn_selected"));
                    if(iHead)
                        mItemHeadNbCoinsLabel[i].setText(string.Empty);
                    else
                        mItemBodyNbCoinsLabel[i].setText(string.Empty);
                    break;
            }

            // Rebinding on every refresh keeps the head and body rows on their own handlers,
            // including the body buttons that were created with the head handler.
            if(iHead)
                itemStatusButton.setOnButtonPressed(new ZaltevikGUIImageButton.buttonPressedCB(onItemHeadPressed));
            else
                itemStatusButton.setOnButtonPressed(new ZaltevikGUIImageButton.buttonPressedCB(onItemBodyPressed));
            // Each page step moves different items into the slots, so both commands are reset here
            // to keep taps tied to the shown item.
            itemStatusButton.setCommand(item);
            itemImageButton.setCommand(item);
        }
        // Also ends any preview by restoring the equipped textures of the selected character.
        mSpriteHead.setTexture(this.isAngelSelected ? ShopItemManager.instance.angelHeadTexture : ShopItemManager.instance.demonHeadTexture);
        mSpriteBody.setTexture(this.isAngelSelected ? ShopItemManager.instance.angelBodyTexture : ShopItemManager.instance.demonBodyTexture);
    }

    private void onOkPressed( object _cmd )
    {
        // Closes the not-enough-coins popup by sliding it back out above the screen.
        StartCoroutine(mPopupNotEnoughCoinsPanel.MoveOutside(ZaltevikGUIWidget.DIRECTION.TOP, 0.5f, null, ZaltevikGUIWidget.INTERPOLATOR.LINEAR));
    }

    /// <summary>
    /// Sets both outfit textures of the selected character to ShopItemManager.emptyTexture and sets
    /// its tracked items back to bought, leaving them owned but unworn.
    /// </summary>
    void onBtnRemoveClothes( object _cmd )
    {
        if(isAngelSelected)
        {
            ShopItemManager.instance.angelHeadTexture = ShopItemManager.emptyTexture;
            ShopItemManager.instance.angelBodyTexture = ShopItemManager.emptyTexture;
            if(lastAngelBodyEquipedItem != null)
            {
                lastAngelBodyEquipedItem.status = ShopItem.Status.STATUS_BOUGHT;
                // Clearing the tracker keeps a later equip from setting this item back to bought a
                // second time.
                lastAngelBodyEquipedItem = null;
            }
            if(lastAngelHeadEquipedItem != null)
            {
                lastAngelHeadEquipedItem.status = ShopItem.Status.STATUS_BOUGHT;
                lastAngelHeadEquipedItem = null;
            }
        } else
        {
            ShopItemManager.instance.demonHeadTexture = ShopItemManager.emptyTexture;
            ShopItemManager.instance.demonBodyTexture = ShopItemManager.emptyTexture;
            if(lastDemonBodyEquipedItem != null)
            {
                lastDemonBodyEquipedItem.status = ShopItem.Status.STATUS_BOUGHT;
                lastDemonBodyEquipedItem = null;
            }
            if(lastDemonHeadEquipedItem != null)
            {
                lastDemonHeadEquipedItem.status = ShopItem.Status.STATUS_BOUGHT;
                lastDemonHeadEquipedItem = null;
            }
        }
        // Redraws both rows so the equipped items now show the equip button again.
        updateHeadBodyImageButtonTextures(mPanelHead, true);
        updateHeadBodyImageButtonTextures(mPanelBody, false);
    }

    /// <summary>
    /// Previews the touched head item on the character without changing what is equipped.
    /// </summary>
    void onItemHeadTouched( object _cmd )
    {
        ShopItem item = (ShopItem)_cmd;
        mSpriteHead.setTexture(item.texture);
    }

    /// <summary>
    /// Undoes the preview by showing the selected character's equipped head texture again.
    /// </summary>
    void onItemHeadReleased( object _cmd )
    {
        if(isAngelSelected)
            mSpriteHead.setTexture(ShopItemManager.instance.angelHeadTexture);
        else
            mSpriteHead.setTexture(ShopItemManager.instance.demonHeadTexture);
    }

    /// <summary>
    /// Previews the touched body item on the character without changing what is equipped.
    /// </summary>
    void onItemBodyTouched( object _cmd )
    {
        ShopItem item = (ShopItem)_cmd;
        mSpriteBody.setTexture(item.texture);
    }

    /// <summary>
    /// Undoes the preview by showing the selected character's equipped body texture.
    /// </summary>
    void onItemBodyReleased( object _cmd )
    {
        if(isAngelSelected)
            mSpriteBody.setTexture(ShopItemManager.instance.angelBodyTexture);
        else
            mSpriteBody.setTexture(ShopItemManager.instance.demonBodyTexture);
    }

    /// <summary>
    /// Slides the donation tier popup in; while it is visible preProcessTouch sends touches only to
    /// it.
    /// </summary>
    void onDonatePressed( object _cmd )
    {
        StartCoroutine(mPopupPanel.MoveBackInside(1.5f, null, 0f, ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
    }

    /// <summary>
    /// Slides the donation popup out; the tier handlers also call this after starting their
    /// purchase.
    /// </summary>
    void onBtnCloseDonation( object _cmd )
    {
        StartCoroutine(mPopupPanel.MoveOutside(ZaltevikGUIWidget.DIRECTION.TOP, 0.5f, null, ZaltevikGUIWidget.INTERPOLATOR.LINEAR));
    }

    /// <summary>
    /// Slides the coin-won popup out so touches return to the rest of the shop.
    /// </summary>
    void onBtnCloseDonationResult( object _cmd )
    {
        StartCoroutine(mPanelCoinWonResult.MoveOutside(ZaltevikGUIWidget.DIRECTION.TOP, 0.5f, null, ZaltevikGUIWidget.INTERPOLATOR.LINEAR));
    }

    /// <summary>
    /// Public so code outside this screen can report coins won: writes "+" and the amount into
    /// child 1, the amount label, slides the popup in, and refreshes the total, so the coins should
    /// already be added before the call.
    /// </summary>
    public void displayCoinWonResultPopup( int iAmmountOfCoin )
    {
        ((ZaltevikGUILabel)mPanelCoinWonResult.getChildren()[1]).setText("+" + iAmmountOfCoin);
        StartCoroutine(mPanelCoinWonResult.MoveBackInside(1.5f, null, 0f, ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
        updateTotalCoinsLabel();
    }

    /// <summary>
    /// Starts the in-app dialog for the big donation and closes the popup at once, without waiting
    /// for the purchase result.
    /// </summary>
    void onBtnAwesomeDonation( object _cmd )
    {
        ZaltevikWrapper.getInstance().startInAppDialog("big_donation");
        onBtnCloseDonation(_cmd);

    }

    /// <summary>
    /// Starts the medium donation dialog and closes the popup.
    /// </summary>
    void onBtnRegularDonation( object _cmd )
    {
        ZaltevikWrapper.getInstance().startInAppDialog("medium_donation");
        onBtnCloseDonation(_cmd);
    }

    /// <summary>
    /// Starts the small donation dialog and closes the popup.
    /// </summary>
    void onBtnKidsDonation( object _cmd )
    {
        ZaltevikWrapper.getInstance().startInAppDialog("small_donation");
        onBtnCloseDonation(_cmd);

    }

    /// <summary>
    /// Removes ads for 10000 coins; if the balance is too low, the not-enough-coins popup slides in
    /// and nothing else changes.
    /// </summary>
    void onBtnUse10000CoinsPressed( object _cmd )
    {
        if(!CoinManager.isPurchasePossible(10000))
        {
            StartCoroutine(mPopupNotEnoughCoinsPanel.MoveBackInside(1.5f, null, 0f, ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
            return;
        }

        CoinManager.removeCoins(10000);
        updateTotalCoinsLabel();
        // Sets the ad flag in memory for this session and saves it to PlayerPrefs so it holds
        // after a restart.
        ZaltevikAdManager.isAdRemoved = true;
        PlayerPrefs.SetInt("PREF_AD_REMOVED", 1);
        // Locks the button so ads cannot be paid for twice.
        updateShopSocialFeatures();
    }

    /// <summary>
    /// Opens the store search on every press, but the 150-coin reward is given only the first time,
    /// guarded by the RATE_GAME_DONE flag.
    /// </summary>
    void onBtnRateTheGame( object _cmd )
    {
        ZaltevikWrapper.getInstance().searchStoreForApplication("com.bradero.android.heavenhell");
        if(PlayerPrefs.GetInt("RATE_GAME_DONE", 0) == 0)
        {
            PlayerPrefs.SetInt("RATE_GAME_DONE", 1);
            CoinManager.addCoins(150);
            // Adds the coins before showing the popup, since displayCoinWonResultPopup refreshes
            // the balance label.
            displayCoinWonResultPopup(150);
            updateShopSocialFeatures();
        }
    }

    public void updateTotalCoinsLabel()
    {
        // Rebuilds the balance text from CoinManager; callers run this after every add or remove.
        totalCoinsLabel.setText("Total: " + CoinManager.getCoinCount());
    }

    /// <summary>
    /// Marks each collected reward as DONE from its PlayerPrefs flag. It only ever sets widgets to
    /// the done state and never restores the Win texts.
    /// </summary>
    public void updateShopSocialFeatures()
    {
        if(PlayerPrefs.GetInt("SHARE_FACEBOOK_DONE", 0) == 1)
        {
            mFacebookCoins.setVisible(false);
            mFacebookLabel.setText("   DONE");
        }
        if(PlayerPrefs.GetInt("SHARE_TWITTER_DONE", 0) == 1)
        {
            mTwitterCoins.setVisible(false);
            mTwitterLabel.setText("   DONE");
        }
        if(PlayerPrefs.GetInt("RATE_GAME_DONE", 0) == 1)
        {
            mRatingCoins.setVisible(false);
            mRatingLabel.setText("   DONE");
        }
        // The saved flag too: on a fresh start this runs before ZaltevikAdManager.Start reads it.
        if(ZaltevikAdManager.isAdRemoved || PlayerPrefs.GetInt("PREF_AD_REMOVED", 0) == 1)
        {
            btnUse10000Coins.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/img_no_more_ads_done"), ZaltevikTextureManager.GetTexture("BtnShop/BtnNoMoreAds/img_no_more_ads_done"));
            // Clearing the command and the callback makes the done image inert.
            btnUse10000Coins.setCommand(null);
            btnUse10000Coins.setOnButtonPressed(null);
        }
    }

    /// <summary>
    /// Asks ZaltevikSocialManager to post a Facebook share; no flag or reward is set here.
    /// </summary>
    void onBtnShareOnFb( object _cmd )
    {
        ZaltevikSocialManager.instance.PostShare(ZaltevikSocialManager.SOCIAL_NETWORK.FACEBOOK);
    }

    /// <summary>
    /// Asks ZaltevikSocialManager to post a Twitter share.
    /// </summary>
    void onBtnShareOnTw( object _cmd )
    {
        ZaltevikSocialManager.instance.PostShare(ZaltevikSocialManager.SOCIAL_NETWORK.TWITTER);
    }

    void onBtnCompleteAchievements( object _cmd )
    {
        // Moves from this screen to the achievements screen through the shared menu instance.
        ZaltevikGUIMenu.instance.startMoveToScreen(screenName, MenuAchievements.screenName);
    }

    /// <summary>
    /// Shows the item tab: its button gets the active texture for both states, the other two get
    /// their off textures, and only the item panel stays visible.
    /// </summary>
    void onItemTabPressed( object _cmd )
    {
        mItemButton.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/btn_items"), ZaltevikTextureManager.GetTexture("BtnShop/btn_items"));
        mBuyCoinsButton.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/btn_buy_coins_off"), ZaltevikTextureManager.GetTexture("BtnShop/btn_buy_coins_pressed"));
        mNoMoreAdsButton.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/btn_no_more_ads_off"), ZaltevikTextureManager.GetTexture("BtnShop/btn_no_more_ads_pressed"));
        mPanelItem.setVisible(true);
        mPanelBuyCoins.setVisible(false);
        mPanelNoMoreAds.setVisible(false);
    }

    /// <summary>
    /// Shows the buy-coins tab with the same texture and visibility swap as the item tab.
    /// </summary>
    void onBuyCoinsTabPressed( object _cmd )
    {
        mBuyCoinsButton.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/btn_buy_coins"), ZaltevikTextureManager.GetTexture("BtnShop/btn_buy_coins"));
        mItemButton.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/btn_items_off"), ZaltevikTextureManager.GetTexture("BtnShop/btn_items_pressed"));
        mNoMoreAdsButton.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/btn_no_more_ads_off"), ZaltevikTextureManager.GetTexture("BtnShop/btn_no_more_ads_pressed"));
        mPanelBuyCoins.setVisible(true);
        mPanelItem.setVisible(false);
        mPanelNoMoreAds.setVisible(false);
    }

    /// <summary>
    /// Shows the ad-removal and free-coins tab with the same swap.
    /// </summary>
    void onNoMoreAdsTabPressed( object _cmd )
    {
        mNoMoreAdsButton.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/btn_no_more_ads"), ZaltevikTextureManager.GetTexture("BtnShop/btn_no_more_ads"));
        mItemButton.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/btn_items_off"), ZaltevikTextureManager.GetTexture("BtnShop/btn_items_pressed"));
        mBuyCoinsButton.setTextures(ZaltevikTextureManager.GetTexture("BtnShop/btn_buy_coins_off"), ZaltevikTextureManager.GetTexture("BtnShop/btn_buy_coins_pressed"));
        mPanelNoMoreAds.setVisible(true);
        mPanelBuyCoins.setVisible(false);
        mPanelItem.setVisible(false);
    }

    /// <summary>
    /// Maps the pack index 1 to 5 set at creation to its in-app product and opens the purchase
    /// dialog; any other value does nothing.
    /// </summary>
    void onBuyCoinsPressed( object _cmd )
    {
        // The command is the boxed int i + 1 passed when the pack buttons were built.
        int coinPack = (int)_cmd;
        switch(coinPack)
        {
            case 1:
                ZaltevikWrapper.getInstance().startInAppDialog("buy_coins_5000");
                break;
            case 2:
                ZaltevikWrapper.getInstance().startInAppDialog("buy_coins_10000");
                break;
            case 3:
                ZaltevikWrapper.getInstance().startInAppDialog("buy_coins_25000");
                break;
            case 4:
                ZaltevikWrapper.getInstance().startInAppDialog("buy_coins_50000");
                break;
            case 5:
                ZaltevikWrapper.getInstance().startInAppDialog("buy_coins_100000");
                break;
        }
    }

    /// <summary>
    /// Draws the shop tree, including every child panel and popup, and then the back button, which
    /// has no parent.
    /// </summary>
    public override void postDrawScreen()
    {
        mPanel.draw();
        mIButtonBack.draw();
    }

    /// <summary>
    /// Sends touches to one visible popup in a fixed priority order (donation, not enough coins,
    /// coin won), otherwise to the whole shop, so a visible popup blocks the controls under it.
    /// </summary>
    public override void preProcessTouch()
    {
        if(mPopupPanel.isVisible())
        {
            mPopupPanel.processTouch();
        } else if(mPopupNotEnoughCoinsPanel.isVisible())
        {
            mPopupNotEnoughCoinsPanel.processTouch();
        } else if(mPanelCoinWonResult.isVisible())
        {
            mPanelCoinWonResult.processTouch();
        } else
        {
            mPanel.processTouch();
        }
        // The back button is outside that routing and gets touches even while a popup is visible.
        mIButtonBack.processTouch();
    }
}

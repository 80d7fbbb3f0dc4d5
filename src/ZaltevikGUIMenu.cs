/*
 * Runs a menu made of screens laid out on a plane, sliding a virtual camera between them and
 * cross-fading their opacity. Each screen registers itself under its type name through addScreen,
 * and the start, jump and back methods look screens up by those names. MoveToScreen animates
 * cameraPosition and opacities while the static inAction flag blocks input and new transitions; it
 * records the previous screen for back navigation. Each frame Update forwards touch handling and
 * Escape to the current screen, and OnGUI offsets every visible screen by its distance from the
 * camera before drawing it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using zaltevik;

public class ZaltevikGUIMenu : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every menu instance; set true for the whole of a transition so
    /// Update and all start/jump methods ignore requests until the move ends.
    /// </summary>
    public static bool inAction = false;
	/// <summary>
	/// Set by the UI manager while its resume overlay is shown, so the menu stops processing
	/// touches and Escape underneath it.
	/// </summary>
	public static bool disableUpdateMenu = false;
    public Texture2D background = null;
    public bool animateMenu = true;

    private ZaltevikGUIMenuScreen currentScreen = null;
    private static ZaltevikGUIMenu menu_Instance = null;

    private Matrix4x4 guiMatrix = Matrix4x4.identity;
    private Vector3 matPos = Vector3.zero;
    private float moveToScreenDuration = 1.5f;

    /// <summary>
    /// Keyed by the screen's full type name, so only one screen per subclass can be registered; a
    /// second Add of the same type throws.
    /// </summary>
    private Dictionary<string, ZaltevikGUIMenuScreen> screenDictionnary = new Dictionary<string, ZaltevikGUIMenuScreen>();
    private Vector2 cameraPosition = Vector2.zero;

    /// <summary>
    /// Found lazily with FindObjectOfType and cached; if no menu is in the scene it logs and
    /// returns null.
    /// </summary>
    public static ZaltevikGUIMenu instance
    {
        get
        {
            if (menu_Instance == null)
            {
                menu_Instance = FindObjectOfType(typeof(ZaltevikGUIMenu)) as ZaltevikGUIMenu;
                if (menu_Instance == null)
                {
                    ZaltevikUtil.showLog("Could not locate an ZaltevikGUIMenu object. You have to have exactly one ZaltevikGUIMenu in the scene.");
                }
            }
            return menu_Instance;
        }
    }

    void OnApplicationQuit()
    {
        menu_Instance = null;
    }

    public void addScreen(ZaltevikGUIMenuScreen _screen)
    {
        // Keys use GetType().ToString(), so names passed to the lookup methods must include the
        // namespace, e.g. "zaltevik.SomeScreen".
        screenDictionnary.Add(_screen.GetType().ToString(), _screen);
    }

    public ZaltevikGUIMenuScreen getScreen(string _screenName)
    {
        return screenDictionnary[_screenName];
    }

    public void setCurrentScreen(ZaltevikGUIMenuScreen _screen)
    {
        currentScreen = _screen;
        currentScreen.setScreenOpacity(1);
    }

    public ZaltevikGUIMenuScreen getCurrentScreen()
    {
        return currentScreen;
    }

    public void startBackToPreviousScreen()
    {
        if (!inAction)
        {
            ZaltevikAudioManager.instance.PlaySound("bt_back", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
            // Going back passes true so the target screen's own previous link is kept rather than
            // overwritten with the screen being left.
            StartCoroutine(MoveToScreen(currentScreen, currentScreen.getPreviousScreen(), true));
        }
    }

    public void startMoveToScreen(string _screenNameFrom, string _screenNameTo)
    {
        if (!inAction)
        {
            ZaltevikGUIMenuScreen screenFrom = screenDictionnary[_screenNameFrom];
            ZaltevikGUIMenuScreen screenTo = screenDictionnary[_screenNameTo];
            StartCoroutine(MoveToScreen(screenFrom, screenTo, false));
            ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
        }
    }

    /// <summary>
    /// Makes a quick round trip (0.2 s each way) to the target screen and back, then restores the
    /// normal duration; it must be started as a coroutine.
    /// </summary>
    public IEnumerator initMoveToScreen(string _screenNameFrom, string _screenNameTo)
    {
        if (!inAction)
        {
            float initialMoveScreenDuration = moveToScreenDuration;
            moveToScreenDuration = 0.2f;
            ZaltevikGUIMenuScreen screenFrom = screenDictionnary[_screenNameFrom];
            ZaltevikGUIMenuScreen screenTo = screenDictionnary[_screenNameTo];
            yield return StartCoroutine(MoveToScreen(screenFrom, screenTo, false));
            yield return StartCoroutine(MoveToScreen(screenTo, screenFrom, false));
            moveToScreenDuration = initialMoveScreenDuration;
        }
    }

    /// <summary>
    /// Switches instantly with no animation or sound, but still records the previous screen so back
    /// navigation works.
    /// </summary>
    public void jumpToScreen(string _screenNameFrom, string _screenNameTo)
    {
        if (!inAction)
        {
            ZaltevikGUIMenuScreen screenFrom = screenDictionnary[_screenNameFrom];
            ZaltevikGUIMenuScreen screenTo = screenDictionnary[_screenNameTo];
            cameraPosition = screenTo.getScreenPosition();
            currentScreen = screenTo;
            currentScreen.setPreviousScreen(screenFrom);
            screenFrom.setScreenOpacity(0);
            screenTo.setScreenOpacity(1);
        }
    }

    IEnumerator MoveToScreen(ZaltevikGUIMenuScreen _screenFrom, ZaltevikGUIMenuScreen _screenTo, bool _isBack)
    {
        inAction = true;
        if (animateMenu)
        {
            // The camera eases from its current position to the target, so a transition can start
            // from anywhere on the plane.
            Interpolator interpo = new ElasticInterpolator(moveToScreenDuration, cameraPosition, _screenTo.getScreenPosition(), 10.5f, 2, null);
            while (!interpo.isFinished())
            {
                cameraPosition = interpo.getValueAsVector2();
                // The incoming screen fades in at twice the interpolator step and the outgoing one
                // takes the complement, so together they sum to 1.
                _screenTo.setScreenOpacity(interpo.getStep() * 2);
                _screenFrom.setScreenOpacity(1 - _screenTo.getScreenOpacity());
                yield return 0;
            }
        }
        else
        {
            _screenTo.setScreenOpacity(1);
            _screenFrom.setScreenOpacity(0);
        }
        // Snaps to the exact target, so small interpolation error is removed and later offsets in
        // OnGUI land on whole screens.
        cameraPosition = _screenTo.getScreenPosition();
        currentScreen = _screenTo;
        if (!_isBack) currentScreen.setPreviousScreen(_screenFrom);
        inAction = false;
    }

    // Update is called once per frame
    public void Update()
    {
        if (inAction) return;
		if (disableUpdateMenu) return;

        currentScreen.preProcessTouch();
        currentScreen.processTouch();
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // The camera sits at the origin only on the screen placed at (0,0), so Escape there
            // opens the exit pop-up instead of going back.
            if (cameraPosition == Vector2.zero)
            {
                ZaltevikWrapper.getInstance().launchExitPopUp();
            }
            else
            {
                startBackToPreviousScreen();
            }
        }
    }

    public void OnGUI()
    {
        // Uses depth 10, so the UI manager's fader at depth 0 is drawn over the menu.
        GUI.depth = 10;
        GUI.skin = ZaltevikUIManager.instance.getGUISkin();
        matPos = Vector3.zero;
        GUI.matrix.SetTRS(matPos, Quaternion.identity, Vector3.one);
        GUI.DrawTexture(ZaltevikUIManager.instance.getFullScreenRect(), background, ScaleMode.ScaleAndCrop);
        foreach (ZaltevikGUIMenuScreen screen in screenDictionnary.Values)
        {
            if (screen.getScreenOpacity() > 0)
            {
                Color oldColor = GUI.color;
                oldColor = GUI.color;
                oldColor.a = screen.getScreenOpacity();
                GUI.color = oldColor;
                // Offset in pixels is screen size times the camera-to-screen distance; e.g. with
                // the camera at (-1,0) on an 800 px wide display, a screen at (0,0) is drawn at x
                // = -800 and one at (-1,0) at x = 0.
                matPos = new Vector3(Mathf.Round(Screen.width * (cameraPosition.x - screen.getScreenPosition().x)), Mathf.Round(Screen.height * (cameraPosition.y - screen.getScreenPosition().y)), 0);
                GUI.matrix = (guiMatrix * Matrix4x4.TRS(matPos, Quaternion.identity, Vector3.one));
                screen.draw();
            }
        }

        // Resets the matrix so alwaysDraw content is placed in plain screen space, regardless of
        // camera position or opacity.
        GUI.matrix = Matrix4x4.identity;
        foreach (ZaltevikGUIMenuScreen screen in screenDictionnary.Values)
        {
            screen.alwaysDraw();
        }
    }
}

/*
 * Base class for one menu screen: holds its place on the menu plane, its opacity and the screen to
 * return to, and registers itself with the menu in Awake. Subclasses override the empty hooks;
 * Awake, Start and draw call them in fixed pre/main/post order, and the menu drives opacity,
 * previous screen and touch handling from outside.
 */
using UnityEngine;

namespace zaltevik
{
    public abstract class ZaltevikGUIMenuScreen : MonoBehaviour
    {
        private Vector2 screenPosition = new Vector2();
        private float screenOpacity = 0;
        private ZaltevikGUIMenuScreen previousScreen = null;

        public void setPreviousScreen(ZaltevikGUIMenuScreen _screen)
        {
            previousScreen = _screen;
        }

        public ZaltevikGUIMenuScreen getPreviousScreen()
        {
            return previousScreen;
        }

        public void setScreenOpacity(float _opacity)
        {
            screenOpacity = _opacity;
        }

        public float getScreenOpacity()
        {
            return screenOpacity;
        }

        public void setScreenPosition(float _positionX, float _positionY)
        {
            // X is stored negated, so a screen placed at x = 1 sits at -1 and the menu camera
            // moves to -1 to show it.
            screenPosition = new Vector2(-_positionX, _positionY);
        }

        public Vector2 getScreenPosition()
        {
            return screenPosition;
        }

        public void Awake()
        {
            preDefineScreen();
            defineScreen();
            // Registration happens in Awake, so define hooks must set the position before the menu
            // starts a transition to this screen.
            ZaltevikGUIMenu.instance.addScreen(this);
        }

        public void Start()
        {
            preInitScreen();
            initScreen();
            postInitScreen();
        }

        public void draw()
        {
            preDrawScreen();
            drawScreen();
            postDrawScreen();
        }

        public void alwaysDraw()
        {
            // Called by the menu every frame regardless of opacity, with an identity GUI matrix.
            drawForever();
        }

        public virtual void drawForever()
        {

        }

        public virtual void preDefineScreen()
        {

        }

        public virtual void defineScreen()
        {

        }

        public virtual void preDrawScreen()
        {

        }

        public virtual void drawScreen()
        {

        }

        public virtual void postDrawScreen()
        {

        }

        public virtual void preInitScreen()
        {

        }

        public virtual void initScreen()
        {

        }

        public virtual void postInitScreen()
        {

        }

        public virtual void preProcessTouch()
        {

        }

        public virtual void processTouch()
        {

        }

        /// <summary>
        /// Signature matches the button callback type, so subclasses can wire it straight to a back
        /// button.
        /// </summary>
        protected void onBackButtonPressed(object _command)
        {
            ZaltevikGUIMenu.instance.startBackToPreviousScreen();
        }   
    }
}

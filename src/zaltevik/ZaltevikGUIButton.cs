using UnityEngine;

namespace zaltevik
{
    /// <summary>
    /// Touch handling of a button, across frames: a press inside the touchable rect holds the
    /// button and calls onButtonTouched; the release calls onButtonReleased, and onButtonPressed
    /// with the command when it is inside too. The mouse, or the touches on a touch screen.
    /// </summary>
    public abstract class ZaltevikGUIButton : ZaltevikGUIWidget
    {
        private Rect mTouchableRect = new Rect(0, 0, 1, 1);
        private object mCommand = null;
        private bool mHeld = false;

        protected ZaltevikGUIButton(ZaltevikGUIPanel _parent) : base(_parent)
        {

        }

        /// <summary>
        /// Fractions of the button's rect, e.g. (0.1, 0.2, 0.8, 0.6) leaves out a margin.
        /// </summary>
        public void setTouchableRect(float _x, float _y, float _width, float _height)
        {
            mTouchableRect = new Rect(_x, _y, _width, _height);
        }

        public void setCommand(object _command)
        {
            mCommand = _command;
        }

        protected bool isHeld()
        {
            return mHeld;
        }

        protected override void processWidgetTouch()
        {
            if (ZaltevikGUIUtil.usingTouchScreen())
            {
                foreach (Touch touch in Input.touches)
                {
                    processPointer(touch.position, touch.phase == TouchPhase.Began, touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled);
                }
            }
            else
            {
                processPointer(Input.mousePosition, Input.GetMouseButtonDown(0), Input.GetMouseButtonUp(0));
            }
        }

        /// <summary>
        /// _position is in pixels with Input's bottom-left origin.
        /// </summary>
        private void processPointer(Vector2 _position, bool _down, bool _up)
        {
            Rect buttonRect = rect;
            Rect touchableRect = new Rect(buttonRect.x + mTouchableRect.x * buttonRect.width, buttonRect.y + mTouchableRect.y * buttonRect.height,
                mTouchableRect.width * buttonRect.width, mTouchableRect.height * buttonRect.height);
            bool inside = touchableRect.Contains(new Vector2(_position.x, Screen.height - _position.y));
            if (_down && inside)
            {
                mHeld = true;
                onButtonTouched(mCommand);
            }
            if (_up && mHeld)
            {
                mHeld = false;
                onButtonReleased(mCommand);
                if (inside)
                {
                    onButtonPressed(mCommand);
                }
            }
        }

        protected abstract void onButtonTouched(object _command);

        protected abstract void onButtonReleased(object _command);

        protected abstract void onButtonPressed(object _command);
    }
}

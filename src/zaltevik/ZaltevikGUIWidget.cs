using UnityEngine;
using System.Collections;

namespace zaltevik
{
    /// <summary>
    /// Base of the GUI widgets: a rect in pixels with GUI's top-left origin, visibility, opacity
    /// and the slide out / slide back in moves. A Vector2 position or size, or a float width, is a
    /// fraction of the parent panel's rect; with no parent, of the virtual screen rect when the
    /// first bool is true and of the whole screen when it is false.
    /// </summary>
    public abstract class ZaltevikGUIWidget
    {
        public enum DIRECTION
        {
            TOP, BOTTOM_RIGHT
        };

        public enum INTERPOLATOR
        {
            LINEAR, ELASTIC
        };

        // Damping ln(200): the elastic move settles when its given time is up.
        private const float ELASTIC_DAMPING = 5.3f;
        private const float ELASTIC_OMEGA = 8f;

        private Rect mRect;
        private Rect mInitialRect;
        private bool mVisible = true;
        private float mOpacity = 1;
        private int mMoveCount = 0;
        private bool mMoving = false;

        /// <summary>
        /// A widget built with a parent joins the parent's children, in the order of construction.
        /// </summary>
        protected ZaltevikGUIWidget(ZaltevikGUIPanel _parent)
        {
            if (_parent != null)
            {
                _parent.addChildren(this);
            }
        }

        public virtual Rect rect
        {
            get { return mRect; }
            set { mRect = value; }
        }

        /// <summary>
        /// The rect the widget was built with; MoveBackInside returns to its position.
        /// </summary>
        public Rect initialRect
        {
            get { return mInitialRect; }
        }

        protected static Rect getReferenceRect(bool _useVirtualScreen, ZaltevikGUIPanel _parent)
        {
            if (_parent != null)
            {
                return _parent.rect;
            }
            if (_useVirtualScreen)
            {
                return ZaltevikUIManager.instance.virtualScreenRect;
            }
            return new Rect(0, 0, Screen.width, Screen.height);
        }

        protected void initRect(Rect _rect)
        {
            mRect = _rect;
            mInitialRect = _rect;
        }

        protected void initRect(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Vector2 _position, Vector2 _size)
        {
            Rect reference = getReferenceRect(_useVirtualScreen, _parent);
            initRect(new Rect(reference.x + _position.x * reference.width, reference.y + _position.y * reference.height,
                _size.x * reference.width, _size.y * reference.height));
        }

        /// <summary>
        /// Width as a fraction of the reference width, height following the texture's aspect.
        /// </summary>
        protected void initRect(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Vector2 _position, float _width, Texture _texture)
        {
            Rect reference = getReferenceRect(_useVirtualScreen, _parent);
            float width = _width * reference.width;
            float height = (_texture != null && _texture.width > 0) ? width * _texture.height / _texture.width : width;
            initRect(new Rect(reference.x + _position.x * reference.width, reference.y + _position.y * reference.height, width, height));
        }

        public void setVisible(bool _visible)
        {
            mVisible = _visible;
        }

        public bool isVisible()
        {
            return mVisible;
        }

        public void setOpacity(float _opacity)
        {
            mOpacity = _opacity;
        }

        /// <summary>
        /// Puts the widget out of the screen at once, hidden.
        /// </summary>
        public void setOutside(DIRECTION _direction)
        {
            mMoveCount++;
            mMoving = false;
            setPosition(getOutsidePosition(_direction));
            mVisible = false;
        }

        /// <summary>
        /// Slides the widget out of the screen, then hides it. A later move stops this one. A sliding
        /// widget takes no touch.
        /// </summary>
        public IEnumerator MoveOutside(DIRECTION _direction, float _seconds, Interpolator.OnFinished _onFinished, INTERPOLATOR _interpolator)
        {
            int move = ++mMoveCount;
            Vector2 end = getOutsidePosition(_direction);
            Interpolator interpo = createInterpolator(_interpolator, _seconds, getPosition(), end);
            mMoving = true;
            while (!interpo.isFinished())
            {
                setPosition(interpo.getValueAsVector2());
                yield return null;
                if (move != mMoveCount) yield break;
            }
            setPosition(end);
            mMoving = false;
            mVisible = false;
            if (_onFinished != null)
            {
                _onFinished();
            }
        }

        /// <summary>
        /// After the delay, shows the widget and slides it back to its initial position. A later
        /// move stops this one. A sliding widget takes no touch.
        /// </summary>
        public IEnumerator MoveBackInside(float _seconds, Interpolator.OnFinished _onFinished, float _delay, INTERPOLATOR _interpolator)
        {
            int move = ++mMoveCount;
            if (_delay > 0)
            {
                yield return new WaitForSeconds(_delay);
                if (move != mMoveCount) yield break;
            }
            mVisible = true;
            mMoving = true;
            Vector2 end = new Vector2(mInitialRect.x, mInitialRect.y);
            Interpolator interpo = createInterpolator(_interpolator, _seconds, getPosition(), end);
            while (!interpo.isFinished())
            {
                setPosition(interpo.getValueAsVector2());
                yield return null;
                if (move != mMoveCount) yield break;
            }
            setPosition(end);
            mMoving = false;
            if (_onFinished != null)
            {
                _onFinished();
            }
        }

        private static Interpolator createInterpolator(INTERPOLATOR _interpolator, float _seconds, Vector2 _start, Vector2 _end)
        {
            if (_interpolator == INTERPOLATOR.ELASTIC)
            {
                return new ElasticInterpolator(_seconds, _start, _end, ELASTIC_DAMPING, ELASTIC_OMEGA, null);
            }
            return new LinearInterpolator(_seconds, _start, _end, null);
        }

        /// <summary>
        /// A whole screen away from the initial position, so nothing of the widget stays in sight.
        /// </summary>
        private Vector2 getOutsidePosition(DIRECTION _direction)
        {
            switch (_direction)
            {
                case DIRECTION.BOTTOM_RIGHT:
                    return new Vector2(mInitialRect.x + Screen.width, mInitialRect.y + Screen.height);
                default:
                    return new Vector2(mInitialRect.x, mInitialRect.y - Screen.height);
            }
        }

        private Vector2 getPosition()
        {
            return new Vector2(mRect.x, mRect.y);
        }

        // Through the rect property, so that a panel takes its children along.
        private void setPosition(Vector2 _position)
        {
            rect = new Rect(_position.x, _position.y, mRect.width, mRect.height);
        }

        /// <summary>
        /// Draws a visible widget, its opacity multiplied into GUI.color's alpha.
        /// </summary>
        public void draw()
        {
            if (!mVisible)
            {
                return;
            }
            Color oldColor = GUI.color;
            Color color = oldColor;
            color.a = oldColor.a * mOpacity;
            GUI.color = color;
            drawWidget();
            GUI.color = oldColor;
        }

        /// <summary>
        /// Called from Update each frame; a hidden or sliding widget takes no touch.
        /// </summary>
        public void processTouch()
        {
            if (mVisible && !mMoving)
            {
                processWidgetTouch();
            }
        }

        protected abstract void drawWidget();

        protected virtual void processWidgetTouch()
        {

        }
    }
}

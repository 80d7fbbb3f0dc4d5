/*
 * Shows a button as one of two textures and passes its command to optional callbacks for touch,
 * release and press. Constructors take the textures directly or load them by path, then size the
 * rect either from a pixel Rect or from a width fraction whose height follows the normal texture's
 * aspect. Setters can swap textures and callbacks at any time, because drawWidget and the hooks
 * read the fields on every call.
 */
using UnityEngine;

namespace zaltevik
{
    /// <summary>
    /// A button drawn with a texture, and its pressed texture while held. Its callbacks get the
    /// button's command.
    /// </summary>
    public class ZaltevikGUIImageButton : ZaltevikGUIButton
    {
        public delegate void buttonPressedCB(object _command);

        private Texture2D mTexture;
        private Texture2D mTexturePressed;
        /// <summary>
        /// Set by every constructor; the touch and release callbacks start null and come only from
        /// their setters.
        /// </summary>
        private buttonPressedCB mOnButtonPressed;
        private buttonPressedCB mOnButtonTouched = null;
        private buttonPressedCB mOnButtonReleased = null;

        public ZaltevikGUIImageButton(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Vector2 _position, float _width, Texture2D _texture, Texture2D _texturePressed, buttonPressedCB _onButtonPressed) : this(_useVirtualScreen, _parent, _position, _width, _texture, _texturePressed, _onButtonPressed, null)
        {

        }

        /// <summary>
        /// Textures and callback are stored first, then the rect is sized from the normal texture:
        /// a width of 0.2 on an 800-pixel reference gives 160 pixels, and a 64x32 texture makes it
        /// 80 high.
        /// </summary>
        public ZaltevikGUIImageButton(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Vector2 _position, float _width, Texture2D _texture, Texture2D _texturePressed, buttonPressedCB _onButtonPressed, object _command) : base(_parent)
        {
            setTextures(_texture, _texturePressed);
            mOnButtonPressed = _onButtonPressed;
            setCommand(_command);
            initRect(_useVirtualScreen, _parent, _position, _width, _texture);
        }

        /// <summary>
        /// The rect is taken as given in pixels, and no command is set here.
        /// </summary>
        public ZaltevikGUIImageButton(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Rect _rect, Texture2D _texture, Texture2D _texturePressed, buttonPressedCB _onButtonPressed) : base(_parent)
        {
            setTextures(_texture, _texturePressed);
            mOnButtonPressed = _onButtonPressed;
            initRect(_rect);
        }

        /// <summary>
        /// Both paths go through ZaltevikTextureManager.GetTexture, and the button gets a null
        /// command.
        /// </summary>
        public ZaltevikGUIImageButton(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Vector2 _position, float _width, string _texturePath, string _texturePressedPath, buttonPressedCB _onButtonPressed) : this(_useVirtualScreen, _parent, _position, _width, ZaltevikTextureManager.GetTexture(_texturePath), ZaltevikTextureManager.GetTexture(_texturePressedPath), _onButtonPressed)
        {

        }

        /// <summary>
        /// The rect keeps its size. A null pressed texture draws the normal one while held.
        /// </summary>
        public void setTextures(Texture2D _texture, Texture2D _texturePressed)
        {
            mTexture = _texture;
            mTexturePressed = _texturePressed;
        }

        public void setTexture(Texture2D _texture)
        {
            mTexture = _texture;
        }

        /// <summary>
        /// Null: a press does nothing.
        /// </summary>
        public void setOnButtonPressed(buttonPressedCB _onButtonPressed)
        {
            mOnButtonPressed = _onButtonPressed;
        }

        public void setOnButtonTouched(buttonPressedCB _onButtonTouched)
        {
            mOnButtonTouched = _onButtonTouched;
        }

        public void setOnButtonReleased(buttonPressedCB _onButtonReleased)
        {
            mOnButtonReleased = _onButtonReleased;
        }

        /// <summary>
        /// Each hook override calls its callback with the command it receives and skips a null
        /// callback.
        /// </summary>
        protected override void onButtonTouched(object _command)
        {
            if (mOnButtonTouched != null)
            {
                mOnButtonTouched(_command);
            }
        }

        protected override void onButtonReleased(object _command)
        {
            if (mOnButtonReleased != null)
            {
                mOnButtonReleased(_command);
            }
        }

        protected override void onButtonPressed(object _command)
        {
            if (mOnButtonPressed != null)
            {
                mOnButtonPressed(_command);
            }
        }

        protected override void drawWidget()
        {
            // A held button with no pressed texture falls back to the normal one; the choice is
            // made again on each draw.
            Texture2D texture = (isHeld() && mTexturePressed != null) ? mTexturePressed : mTexture;
            if (texture != null)
            {
                // The texture fills the whole rect, tinted by the GUI.color that the base draw set
                // for opacity.
                GUI.DrawTexture(rect, texture);
            }
        }
    }
}

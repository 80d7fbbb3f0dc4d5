/*
 * Draws one texture inside a rect that is sized either from a pixel Rect or from a width fraction,
 * with the height following the texture's aspect. The scale mode, stretch by default, decides how
 * the texture fits that rect when drawn.
 */
using UnityEngine;

namespace zaltevik
{
    /// <summary>
    /// A texture drawn in the widget's rect.
    /// </summary>
    public class ZaltevikGUISprite : ZaltevikGUIWidget
    {
        private Texture2D mTexture;
        private ScaleMode mScaleMode;

        public ZaltevikGUISprite(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Vector2 _position, float _width, Texture2D _texture) : this(_useVirtualScreen, _parent, _position, _width, _texture, ScaleMode.StretchToFill)
        {

        }

        /// <summary>
        /// With no texture, or one of zero width, the height equals the width, so the rect is
        /// square.
        /// </summary>
        public ZaltevikGUISprite(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Vector2 _position, float _width, Texture2D _texture, ScaleMode _scaleMode) : base(_parent)
        {
            mTexture = _texture;
            mScaleMode = _scaleMode;
            initRect(_useVirtualScreen, _parent, _position, _width, _texture);
        }

        public ZaltevikGUISprite(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Rect _rect, Texture2D _texture) : base(_parent)
        {
            mTexture = _texture;
            mScaleMode = ScaleMode.StretchToFill;
            initRect(_rect);
        }

        /// <summary>
        /// Loads the texture through ZaltevikTextureManager.GetTexture and keeps the stretching
        /// default.
        /// </summary>
        public ZaltevikGUISprite(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Vector2 _position, float _width, string _texturePath) : this(_useVirtualScreen, _parent, _position, _width, ZaltevikTextureManager.GetTexture(_texturePath))
        {

        }

        public ZaltevikGUISprite(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Vector2 _position, float _width, string _texturePath, ScaleMode _scaleMode) : this(_useVirtualScreen, _parent, _position, _width, ZaltevikTextureManager.GetTexture(_texturePath), _scaleMode)
        {

        }

        /// <summary>
        /// The rect keeps its size.
        /// </summary>
        public void setTexture(Texture2D _texture)
        {
            mTexture = _texture;
        }

        protected override void drawWidget()
        {
            // With no texture nothing is drawn, yet the widget still counts as visible.
            if (mTexture != null)
            {
                // ScaleToFit or ScaleAndCrop keep the texture's aspect even when a later
                // setTexture brings one whose shape differs from the rect.
                GUI.DrawTexture(rect, mTexture, mScaleMode);
            }
        }
    }
}

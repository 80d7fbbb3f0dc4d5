using UnityEngine;

namespace zaltevik
{
    /// <summary>
    /// A text in the widget's rect, drawn with the label style of ZaltevikUIManager's skin. With no
    /// parent, position and size are fractions of the whole screen.
    /// </summary>
    public class ZaltevikGUILabel : ZaltevikGUIWidget
    {
        public enum LabelSize
        {
            SMALL, MEDIUM, BIG
        };

        // Font size factors of the skin's label, by LabelSize.
        private static readonly float[] FONT_SIZE_FACTORS = { 0.75f, 1f, 1.5f };

        private string mText;
        private LabelSize mLabelSize;
        private TextAnchor mTextAnchor = TextAnchor.MiddleCenter;
        private Color mTextColor;
        private bool mHasTextColor = false;
        private GUIStyle mStyle = null;

        public ZaltevikGUILabel(ZaltevikGUIPanel _parent, Vector2 _position, Vector2 _size, string _text) : this(_parent, _position, _size, _text, LabelSize.MEDIUM)
        {

        }

        public ZaltevikGUILabel(ZaltevikGUIPanel _parent, Vector2 _position, Vector2 _size, string _text, LabelSize _labelSize) : base(_parent)
        {
            mText = _text;
            mLabelSize = _labelSize;
            initRect(false, _parent, _position, _size);
        }

        public void setText(string _text)
        {
            mText = _text;
        }

        public void setTextAnchor(TextAnchor _textAnchor)
        {
            mTextAnchor = _textAnchor;
        }

        /// <summary>
        /// Without it the label keeps the skin's text color.
        /// </summary>
        public void setTextColor(Color _textColor)
        {
            mTextColor = _textColor;
            mHasTextColor = true;
        }

        protected override void drawWidget()
        {
            GUIStyle style = getStyle();
            style.alignment = mTextAnchor;
            if (mHasTextColor)
            {
                style.normal.textColor = mTextColor;
            }
            GUI.Label(rect, mText, style);
        }

        /// <summary>
        /// A copy of the skin's label style, made at the first draw, when the skin is loaded.
        /// </summary>
        private GUIStyle getStyle()
        {
            if (mStyle == null)
            {
                GUIStyle skinLabel = ZaltevikUIManager.instance.getGUISkin().label;
                mStyle = new GUIStyle(skinLabel);
                mStyle.fontSize = Mathf.RoundToInt(skinLabel.fontSize * FONT_SIZE_FACTORS[(int)mLabelSize]);
            }
            return mStyle;
        }
    }
}

/*
 * Keeps child widgets in a list that each child's base constructor fills, and passes draw, touch
 * and moves on to them in list order. Each child's own visibility and sliding checks still apply,
 * and a hidden or sliding panel reaches none of its children.
 */
using UnityEngine;
using System.Collections;

namespace zaltevik
{
    /// <summary>
    /// Holds child widgets in the order they were added: draws the visible ones, passes touches to
    /// them, and takes them along when its rect moves.
    /// </summary>
    public class ZaltevikGUIPanel : ZaltevikGUIWidget
    {
        /// <summary>
        /// An untyped list: every entry is cast to ZaltevikGUIWidget on use, and nothing stops one
        /// widget from being added twice.
        /// </summary>
        private ArrayList mChildren = new ArrayList();

        public ZaltevikGUIPanel(bool _useVirtualScreen, Vector2 _position, Vector2 _size) : this(_useVirtualScreen, null, _position, _size)
        {

        }

        public ZaltevikGUIPanel(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Vector2 _position, Vector2 _size) : base(_parent)
        {
            initRect(_useVirtualScreen, _parent, _position, _size);
        }

        /// <summary>
        /// The trailing bool changes nothing.
        /// </summary>
        public ZaltevikGUIPanel(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Vector2 _position, Vector2 _size, bool _unused) : this(_useVirtualScreen, _parent, _position, _size)
        {

        }

        public ZaltevikGUIPanel(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Rect _rect) : base(_parent)
        {
            initRect(_rect);
        }

        public ZaltevikGUIPanel(bool _useVirtualScreen, ZaltevikGUIPanel _parent, Rect _rect, bool _unused) : this(_useVirtualScreen, _parent, _rect)
        {

        }

        /// <summary>
        /// Moving the panel moves its children by the same offset.
        /// </summary>
        public override Rect rect
        {
            get { return base.rect; }
            set
            {
                // The offset comes from the old rect, so base.rect must be assigned only after the
                // loop: moving a panel from (100,50) to (130,20) shifts a child at (110,60) to
                // (140,30).
                float deltaX = value.x - base.rect.x;
                float deltaY = value.y - base.rect.y;
                for (int i = 0; i < mChildren.Count; i++)
                {
                    ZaltevikGUIWidget child = (ZaltevikGUIWidget)mChildren[i];
                    Rect childRect = child.rect;
                    // Goes through the child's rect property, so a nested panel carries its own
                    // children too; sizes stay unchanged.
                    child.rect = new Rect(childRect.x + deltaX, childRect.y + deltaY, childRect.width, childRect.height);
                }
                base.rect = value;
            }
        }

        public void addChildren(ZaltevikGUIWidget _child)
        {
            mChildren.Add(_child);
        }

        public ArrayList getChildren()
        {
            // Returns the live list, not a copy, so changing it changes what is drawn and touched.
            return mChildren;
        }

        protected override void drawWidget()
        {
            // Children added later are drawn over earlier ones, each with its alpha multiplied
            // again by its own opacity.
            for (int i = 0; i < mChildren.Count; i++)
            {
                ((ZaltevikGUIWidget)mChildren[i]).draw();
            }
        }

        protected override void processWidgetTouch()
        {
            for (int i = 0; i < mChildren.Count; i++)
            {
                ((ZaltevikGUIWidget)mChildren[i]).processTouch();
            }
        }
    }
}

// Part of the plain stand-in for the Unity engine: Rect (GUI rects: y grows downwards, as in Unity's GUI).
namespace UnityEngine
{
    public struct Rect
    {
        private float mX;
        private float mY;
        private float mWidth;
        private float mHeight;

        public Rect(float x, float y, float width, float height)
        {
            mX = x;
            mY = y;
            mWidth = width;
            mHeight = height;
        }

        public float x { get { return mX; } set { mX = value; } }
        public float y { get { return mY; } set { mY = value; } }
        public float width { get { return mWidth; } set { mWidth = value; } }
        public float height { get { return mHeight; } set { mHeight = value; } }

        public void Set(float x, float y, float width, float height)
        {
            mX = x;
            mY = y;
            mWidth = width;
            mHeight = height;
        }

        /// <summary>Min edges inclusive, max edges exclusive, as in Unity.</summary>
        public bool Contains(Vector2 point)
        {
            return point.x >= mX && point.x < mX + mWidth && point.y >= mY && point.y < mY + mHeight;
        }
    }
}

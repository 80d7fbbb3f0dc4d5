/*
 * Static helpers for GUI layout: placing a rectangle of fractional size against an edge or corner
 * of an area, splitting an area into halves, and cutting a box into a padded grid of cells. Debug
 * textures and a colour alpha helper support drawing layout outlines, and usingTouchScreen tells
 * mobile players apart. No method keeps state; every result is computed from the arguments.
 */
using UnityEngine;

public static class ZaltevikGUIUtil
{
    /// <summary>
    /// Nine anchor points matching the PositionRect* methods below.
    /// </summary>
    public enum RECT_POSITION
    {
        CENTER, TOP_LEFT, TOP_RIGHT, BOTTOM_LEFT, BOTTOM_RIGHT, TOP, RIGHT, BOTTOM, LEFT
    };

    /// <summary>
    /// The five regions matching the RectCenter/Left/Right/Top/Bottom methods.
    /// </summary>
    public enum RECT_TYPE
    {
        CENTER, LEFT, RIGHT, TOP, BOTTOM
    };

    public static bool debug = false;
    /// <summary>
    /// Loaded in the static initializer, so these are fetched from the texture manager the first
    /// time this class is touched.
    /// </summary>
    public static Texture2D debugTexture1 = ZaltevikTextureManager.GetTexture("full_sprite_blue");
    public static Texture2D debugTexture2 = ZaltevikTextureManager.GetTexture("full_sprite_red");
    public static Texture2D debugTexture3 = ZaltevikTextureManager.GetTexture("full_sprite_green");
    public static Texture2D debugTexture4 = ZaltevikTextureManager.GetTexture("full_sprite_purple");
    public static Texture2D debugTexture5 = ZaltevikTextureManager.GetTexture("full_sprite_orange");

    public static Color getDebugOpacity(Color _color)
    {
        // Defaults to half transparency.
        return getDebugOpacity(_color, .5f);
    }

    public static Color getDebugOpacity(Color _color, float _opacity)
    {
        _color.a = _opacity;
        return _color;
    }

    public static bool usingTouchScreen()
    {
        // True only on iPhone and Android players; the editor and desktop builds count as
        // non-touch.
        return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
    }

    /// <summary>
    /// In every PositionRect* method dim is the rectangle's size as a fraction of width and height,
    /// and the result is its top-left corner; for top-left that is always (0,0).
    /// </summary>
    public static Vector2 PositionRectTopLeft(float width, float height, Vector2 dim)
    {
        Vector2 returnVal = new Vector2(0, 0);
        return returnVal;
    }

    public static Vector2 PositionRectTopRight(float width, float height, Vector2 dim)
    {
        // Pushes the rectangle flush to the right edge: with width 800 and dim.x 0.25 the x is
        // 600.
        Vector2 returnVal = new Vector2(width - dim.x * width, 0);
        return returnVal;
    }

    public static Vector2 PositionRectBottomLeft(float width, float height, Vector2 dim)
    {
        Vector2 returnVal = new Vector2(0, height - dim.y * height);
        return returnVal;
    }

    public static Vector2 PositionRectBottomRight(float width, float height, Vector2 dim)
    {
        Vector2 returnVal = new Vector2(width - dim.x * width, height - dim.y * height);
        return returnVal;
    }

    public static Vector2 PositionRectTop(float width, float height, Vector2 dim)
    {
        // Centres horizontally by halving the free space: width 800, dim.x 0.5 gives x = 200.
        Vector2 returnVal = new Vector2((width - dim.x * width) * 0.5f, 0);
        return returnVal;
    }

    public static Vector2 PositionRectRight(float width, float height, Vector2 dim)
    {
        Vector2 returnVal = new Vector2(width - dim.x * width, (height - dim.y * height) * 0.5f);
        return returnVal;
    }

    public static Vector2 PositionRectBottom(float width, float height, Vector2 dim)
    {
        Vector2 returnVal = new Vector2((width - dim.x * width) * 0.5f, height - dim.y * height);
        return returnVal;
    }

    public static Vector2 PositionRectLeft(float width, float height, Vector2 dim)
    {
        Vector2 returnVal = new Vector2(0, (height - dim.y * height) * 0.5f);
        return returnVal;
    }

    public static Vector2 PositionRectCenter(float width, float height, Vector2 dim)
    {
        Vector2 returnVal = new Vector2((width - dim.x * width) * 0.5f, (height - dim.y * height) * 0.5f);
        // Both axes centred: 800x600 with dim (0.5,0.5) gives (200,150).
        return returnVal;
    }

    /// <summary>
    /// Half-size rectangle centred in the area; x is a quarter of the width, so 800x600 gives
    /// (200,150,400,300).
    /// </summary>
    public static Rect RectCenter(float width, float height)
    {
        Rect center;
        center = new Rect();
        center.width = width * 0.5f;
        center.height = height * 0.5f;
        center.x = center.width * 0.5f;
        center.y = center.height * 0.5f;
        return center;
    }

    public static Rect RectLeft(float width, float height)
    {
        Rect left = new Rect();
        left.width = width * 0.5f;
        left.height = height;
        left.x = 0;
        left.y = 0;
        return left;
    }

    public static Rect RectRight(float width, float height)
    {
        Rect right = new Rect();
        right.width = width * 0.5f;
        right.height = height;
        right.x = width * 0.5f;
        right.y = 0;
        return right;
    }

    public static Rect RectTop(float width, float height)
    {
        Rect top = new Rect();
        top.width = width;
        top.height = height * 0.5f;
        top.x = 0;
        top.y = 0;
        return top;
    }

    public static Rect RectBottom(float width, float height)
    {
        Rect bottom = new Rect();
        bottom.width = width;
        bottom.height = height * 0.5f;
        bottom.x = 0;
        bottom.y = height * 0.5f;
        return bottom;
    }

    /// <summary>
    /// Returns row*column cells filled row by row, left to right. Padding is a fraction of
    /// box.width and is used on both axes, also as the outer margin. E.g. a 100x60 box, 2 rows, 3
    /// columns, padding 0.05 gives 5 px gaps, cells 26.67 wide and 22.5 high.
    /// </summary>
    public static Rect[] RectQuadrillageInRect(Rect box, int row, int column, float paddingValue)
    {
        // First we check whether or not its possible to do the quadrillage
        if (row == 0)
        {
            // A zero count only logs; the method goes on, and with zero rows or columns the array
            // is empty and the loops add nothing.
            ZaltevikUtil.showLog("row must be > 0 !", 1);
        }
        if (column == 0)
        {
            ZaltevikUtil.showLog("column must be > 0 !", 1);
        }

        // Then we declare the final array
        Rect[] returnValues = new Rect[row * column];

        // Scaled by width only, so vertical gaps match horizontal ones in pixels.
        float paddingFinal = paddingValue * box.width;

        // We compute the width & height of each Rect
        float rectWidth = (box.width - (column + 1) * paddingFinal) / column;
        float rectHeight = (box.height - (row + 1) * paddingFinal) / row;

        float currentXPosition = box.x + paddingFinal;
        float currentYPosition = box.y + paddingFinal;

        int currentArrayPosition = 0;

        // Finally we compute all the other values
        for (int i = 0; i < row; ++i)
        {
            for (int j = 0; j < column; ++j)
            {
                // We fill the current Rect with the values
                returnValues[currentArrayPosition].width = rectWidth;
                returnValues[currentArrayPosition].height = rectHeight;
                returnValues[currentArrayPosition].x = currentXPosition;
                returnValues[currentArrayPosition].y = currentYPosition;

                // We update the X position
                currentXPosition += rectWidth + paddingFinal;

                // We update the current position
                currentArrayPosition++;

            }
            // When we are here, the row is complete, so we reset X and update the Y value
            currentXPosition = box.x + paddingFinal;
            // Steps down by a cell plus one gap for the next row.
            currentYPosition += rectHeight + paddingFinal;
        }
        return returnValues;
    }
}

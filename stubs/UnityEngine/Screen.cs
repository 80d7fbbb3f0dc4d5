// Part of the plain stand-in for the Unity engine: Screen, a size the player sets (default 960x640).
namespace UnityEngine
{
    public static class Screen
    {
        private static int sWidth = 960;
        private static int sHeight = 640;

        public static int width { get { return sWidth; } }
        public static int height { get { return sHeight; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            sWidth = width;
            sHeight = height;
        }
    }
}

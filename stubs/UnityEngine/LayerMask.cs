// Part of the plain stand-in for the Unity engine: LayerMask, with a fixed table of Unity's built-in layers plus the
// game's "Character" layer (8).
namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] sLayerNames = new string[32];

        static LayerMask()
        {
            sLayerNames[0] = "Default";
            sLayerNames[1] = "TransparentFX";
            sLayerNames[2] = "Ignore Raycast";
            sLayerNames[4] = "Water";
            sLayerNames[5] = "UI";
            sLayerNames[8] = "Character";
        }

        /// <summary>The layer's index, or -1 for an unknown name.</summary>
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < sLayerNames.Length; i++)
            {
                if (sLayerNames[i] != null && sLayerNames[i] == layerName) return i;
            }
            return -1;
        }
    }
}

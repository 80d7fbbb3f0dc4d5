// Part of the plain stand-in for the Unity engine: LayerMask, knowing the game's "Character" layer (8) only.
namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>The layer's index, or -1 for an unknown name.</summary>
        public static int NameToLayer(string layerName)
        {
            return layerName == "Character" ? 8 : -1;
        }
    }
}

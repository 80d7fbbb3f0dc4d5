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

        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.value = intVal; return m; }

        /// <summary>The layer's index, or -1 for an unknown name.</summary>
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < sLayerNames.Length; i++)
            {
                if (sLayerNames[i] != null && sLayerNames[i] == layerName) return i;
            }
            return -1;
        }

        /// <summary>The layer's name, or "" for an unused index.</summary>
        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= sLayerNames.Length) return "";
            return sLayerNames[layer] ?? "";
        }
    }
}

// Part of the plain stand-in for the Unity engine: LensFlare, nothing drawn; it keeps its color and brightness.
namespace UnityEngine
{
    public class LensFlare : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float brightness { get; set; } = 1f;
    }
}

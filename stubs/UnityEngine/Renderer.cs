// Part of the plain stand-in for the Unity engine: Renderer, nothing drawn; it keeps enabled and its material.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material mMaterial;

        public bool enabled { get; set; } = true;

        /// <summary>This renderer's own material (one is made if none was set). Instantiate gives the copy its own
        /// copy, as Unity's renderer.material is per renderer.</summary>
        public Material material
        {
            get
            {
                if (mMaterial == null) mMaterial = new Material(Shader.Find("Diffuse"));
                return mMaterial;
            }
            set { mMaterial = value; }
        }

        public Material sharedMaterial
        {
            get { return material; }
            set { mMaterial = value; }
        }

        internal override void PrepareCopy()
        {
            if (mMaterial != null) mMaterial = new Material(mMaterial);
        }
    }
}

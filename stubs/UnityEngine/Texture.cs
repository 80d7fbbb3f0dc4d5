// Part of the plain stand-in for the Unity engine: Texture, Texture2D, Material and Shader; nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    /// <summary>Keeps no pixels: GetPixels gives width*height clear ones, and setting them changes nothing.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public void SetPixel(int x, int y, Color color)
        {
        }

        public Color[] GetPixels()
        {
            return new Color[width * height];
        }

        public void SetPixels(Color[] colors)
        {
        }

        public void Apply()
        {
        }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureScale { get; set; }
        public Color color { get; set; }

        public Material(Shader shader)
        {
            mainTextureScale = Vector2.one;
            color = Color.white;
        }

        /// <summary>A copy of source (what Renderer.material hands out in Unity).</summary>
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            mainTextureScale = source.mainTextureScale;
            color = source.color;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader();
        }
    }
}

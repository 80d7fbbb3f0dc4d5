// Part of the plain stand-in for the Unity engine: Texture, Texture2D (a Color array of width*height, nothing drawn),
// Material and Shader.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color[] mPixels;

        public Texture2D(int width, int height)
        {
            base.width = width;
            base.height = height;
            mPixels = new Color[width * height];
        }

        /// <summary>Out of range pixels are ignored.</summary>
        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            mPixels[y * width + x] = color;
        }

        /// <summary>A copy of the pixels, row by row from the bottom.</summary>
        public Color[] GetPixels()
        {
            return (Color[])mPixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            System.Array.Copy(colors, mPixels, System.Math.Min(colors.Length, mPixels.Length));
        }

        public void Apply()
        {
        }
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureScale { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Color color { get; set; }

        public Material(Shader shader)
        {
            this.shader = shader;
            mainTextureScale = Vector2.one;
            color = Color.white;
        }

        /// <summary>A copy of source (what Renderer.material hands out in Unity).</summary>
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            mainTextureScale = source.mainTextureScale;
            mainTextureOffset = source.mainTextureOffset;
            color = source.color;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

        /// <summary>The same Shader for the same name.</summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!sShaders.TryGetValue(name, out s))
            {
                s = new Shader();
                s.name = name;
                sShaders[name] = s;
            }
            return s;
        }
    }
}

// Stand-in for UnityEngine.Texture2D: a real pixel array (row by row from the bottom left); nothing is uploaded.
using System;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        private Color[] pixels;

        // A blank placeholder (Resources, AssetBundle, an undecodable download): one white pixel.
        private Texture2D() : this(1, 1)
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[Math.Max(0, width) * Math.Max(0, height)];
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = Color.white;
            }
        }

        public int width { get; }

        public int height { get; }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != pixels.Length)
            {
                throw new ArgumentException("Texture2D.SetPixels: the array must hold width * height colors.");
            }
            Array.Copy(colors, pixels, pixels.Length);
        }

        /// <summary>
        /// Does nothing here; Unity uploads the pixels to the GPU on Apply.
        /// </summary>
        public void Apply()
        {
        }
    }
}

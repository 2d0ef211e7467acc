// Stand-in for Unity's UnityEngine.Texture and Texture2D (engine rendering): a CPU-side pixel grid
// (rows from the bottom) with its sampling settings, read and written as colours or raw bytes.
using System;

namespace UnityEngine
{
    public enum FilterMode { Point = 0, Bilinear = 1 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum TextureFormat { RGBA32 = 4 }

    public class Texture : Object
    {
        protected Texture() { }

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
        public float mipMapBias { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        int m_Width, m_Height;
        Color32[] m_Pixels;

        // The blank placeholder for missing art: one opaque white pixel.
        Texture2D() : this(1, 1) { m_Pixels[0] = new Color32(255, 255, 255, 255); }
        public Texture2D(int width, int height) { Resize(width, height, TextureFormat.RGBA32, false); }

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;

        // A new size and format, with pixels undefined until loaded (cleared here).
        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            m_Pixels = new Color32[m_Width * m_Height];
            this.format = format;
            return true;
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Pixels.Length == 0) return Color.clear;
            return m_Pixels[Wrap(y, m_Height) * m_Width + Wrap(x, m_Width)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            // Writes outside the texture are dropped in this stub, unlike Unity's SetPixel, which
            // clamps or repeats the coordinate according to wrapMode.
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            m_Pixels[y * m_Width + x] = color;
        }

        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * m_Width - 0.5f, y = v * m_Height - 0.5f;
            int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
            float fx = x - x0, fy = y - y0;
            Color bottom = Color.LerpUnclamped(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color top = Color.LerpUnclamped(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.LerpUnclamped(bottom, top, fy);
        }

        public Color32[] GetPixels32() { return (Color32[])m_Pixels.Clone(); }

        // Uploads to the graphics card in the engine; the CPU copy is already current here.
        public void Apply() { }

        public byte[] GetRawTextureData()
        {
            var bytes = new byte[m_Pixels.Length * 4];
            for (int i = 0; i < m_Pixels.Length; i++)
            {
                Color32 c = m_Pixels[i];
                int o = i * 4;
                bytes[o] = c.r; bytes[o + 1] = c.g; bytes[o + 2] = c.b; bytes[o + 3] = c.a;
            }
            return bytes;
        }

        public void LoadRawTextureData(byte[] data)
        {
            if (data.Length < m_Pixels.Length * 4)
                throw new UnityException("LoadRawTextureData: not enough data provided (will result in overread).");
            for (int i = 0; i < m_Pixels.Length; i++)
            {
                int o = i * 4;
                m_Pixels[i] = new Color32(data[o], data[o + 1], data[o + 2], data[o + 3]);
            }
        }

        int Wrap(int i, int size)
        {
            if (wrapMode == TextureWrapMode.Repeat) return ((i % size) + size) % size;
            return Math.Min(Math.Max(i, 0), size - 1);
        }
    }
}

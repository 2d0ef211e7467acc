// Stand-in for Unity's UnityEngine.Texture and Texture2D (engine rendering): a CPU-side pixel grid
// (rows from the bottom) with its sampling settings, read and written as colours or raw bytes.
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }

    public class Texture : Object
    {
        protected Texture() { }

        public virtual int width { get { return 0; } }
        public virtual int height { get { return 0; } }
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
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            format = textureFormat;
            m_Pixels = new Color32[m_Width * m_Height];
        }

        public override int width { get { return m_Width; } }
        public override int height { get { return m_Height; } }
        public TextureFormat format { get; private set; }

        public Color GetPixel(int x, int y)
        {
            if (m_Pixels.Length == 0) return Color.clear;
            return m_Pixels[Wrap(y, m_Height) * m_Width + Wrap(x, m_Width)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            m_Pixels[y * m_Width + x] = Stored(color);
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

        public Color[] GetPixels()
        {
            var colors = new Color[m_Pixels.Length];
            for (int i = 0; i < colors.Length; i++) colors[i] = m_Pixels[i];
            return colors;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != m_Pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            for (int i = 0; i < colors.Length; i++) m_Pixels[i] = Stored(colors[i]);
        }

        public Color32[] GetPixels32() { return (Color32[])m_Pixels.Clone(); }

        // Uploads to the graphics card in the engine; the CPU copy is already current here.
        public void Apply() { }

        public byte[] GetRawTextureData()
        {
            int size = BytesPerPixel;
            var bytes = new byte[m_Pixels.Length * size];
            for (int i = 0; i < m_Pixels.Length; i++)
            {
                Color32 c = m_Pixels[i];
                int o = i * size;
                switch (format)
                {
                    case TextureFormat.Alpha8: bytes[o] = c.a; break;
                    case TextureFormat.RGB24: bytes[o] = c.r; bytes[o + 1] = c.g; bytes[o + 2] = c.b; break;
                    case TextureFormat.ARGB32: bytes[o] = c.a; bytes[o + 1] = c.r; bytes[o + 2] = c.g; bytes[o + 3] = c.b; break;
                    default: bytes[o] = c.r; bytes[o + 1] = c.g; bytes[o + 2] = c.b; bytes[o + 3] = c.a; break;
                }
            }
            return bytes;
        }

        public void LoadRawTextureData(byte[] data)
        {
            int size = BytesPerPixel;
            if (data.Length < m_Pixels.Length * size)
                throw new UnityException("LoadRawTextureData: not enough data provided (will result in overread).");
            for (int i = 0; i < m_Pixels.Length; i++)
            {
                int o = i * size;
                switch (format)
                {
                    case TextureFormat.Alpha8: m_Pixels[i] = new Color32(255, 255, 255, data[o]); break;
                    case TextureFormat.RGB24: m_Pixels[i] = new Color32(data[o], data[o + 1], data[o + 2], 255); break;
                    case TextureFormat.ARGB32: m_Pixels[i] = new Color32(data[o + 1], data[o + 2], data[o + 3], data[o]); break;
                    default: m_Pixels[i] = new Color32(data[o], data[o + 1], data[o + 2], data[o + 3]); break;
                }
            }
        }

        int BytesPerPixel { get { return format == TextureFormat.Alpha8 ? 1 : format == TextureFormat.RGB24 ? 3 : 4; } }

        // What the format keeps of a colour: 8 bits per channel, no alpha in RGB24, only alpha in Alpha8.
        Color32 Stored(Color color)
        {
            Color32 c = color;
            if (format == TextureFormat.RGB24) c.a = 255;
            if (format == TextureFormat.Alpha8) c.r = c.g = c.b = 255;
            return c;
        }

        int Wrap(int i, int size)
        {
            if (wrapMode == TextureWrapMode.Repeat) return ((i % size) + size) % size;
            return Math.Min(Math.Max(i, 0), size - 1);
        }
    }
}

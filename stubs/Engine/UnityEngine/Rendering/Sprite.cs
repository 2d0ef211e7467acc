// Stand-in for Unity's UnityEngine.Sprite (engine rendering): a rectangle of a texture.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        // The blank placeholder for missing art: the whole of a one-pixel white texture.
        Sprite() : this(new Texture2D(1, 1), new Rect(0, 0, 1, 1)) { texture.SetPixel(0, 0, Color.white); }
        Sprite(Texture2D texture, Rect rect)
        {
            this.texture = texture;
            this.rect = rect;
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite(texture, rect);
        }
    }
}

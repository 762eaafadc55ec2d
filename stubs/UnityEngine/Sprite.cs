// Stand-ins for UnityEngine.Sprite, Texture, Texture2D, Material, Font and GUISkin (engine
// assets). The art is missing here: a blank asset has zero size; they hold what the game sets.
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;

        public Texture2D texture { get { return m_Texture; } }
        public Rect rect { get { return m_Rect; } }
        public float pixelsPerUnit { get { return 100f; } }

        /// <summary>World-space box of the sprite around its pivot.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(m_Rect.width, m_Rect.height, 0f) / pixelsPerUnit;
                Vector3 center = new Vector3((0.5f - m_Pivot.x) * size.x, (0.5f - m_Pivot.y) * size.y, 0f);
                return new Bounds(center, size);
            }
        }

        /// <summary>pivot is relative to the rect (0..1).</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.m_Texture = texture;
            sprite.m_Rect = rect;
            sprite.m_Pivot = pivot;
            if (texture != null) sprite.name = texture.name;
            return sprite;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
    }

    public class Material : Object
    {
        private Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Font : Object
    {
        /// <summary>No glyph textures here: nothing to fill.</summary>
        public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }
    }

    public class GUISkin : Object
    {
    }
}

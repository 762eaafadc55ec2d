// Stand-ins for UnityEngine.Renderer, SpriteRenderer, LineRenderer and TextMesh (engine drawing
// components). Nothing is drawn; they hold the values the game sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        // Serialized like the engine's, so a blank one gets a blank sprite.
        [SerializeField] private Sprite m_Sprite;
        private Color m_Color = Color.white;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class LineRenderer : Renderer
    {
        private readonly List<Vector3> m_Positions = new List<Vector3>();

        public void SetPosition(int index, Vector3 position)
        {
            while (m_Positions.Count <= index) m_Positions.Add(Vector3.zero);
            m_Positions[index] = position;
        }
    }

    public class TextMesh : Component
    {
        private string m_Text = "";
        private Color m_Color = Color.white;

        public string text { get { return m_Text; } set { m_Text = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }
}

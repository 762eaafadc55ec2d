// Stand-in for UnityEngine.Rect (engine value type): a 2D rectangle by position and size.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Holds only position and size; Unity's Rect also has members such as xMax, center and
    /// Contains, which are absent here.
    /// </summary>
    [Serializable]
    public struct Rect
    {
        float m_XMin;
        float m_YMin;
        float m_Width;
        float m_Height;

        public Rect(float x, float y, float width, float height)
        {
            m_XMin = x; m_YMin = y; m_Width = width; m_Height = height;
        }

        public float x { get { return m_XMin; } set { m_XMin = value; } }
        public float y { get { return m_YMin; } set { m_YMin = value; } }
        public float width { get { return m_Width; } set { m_Width = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }
    }
}

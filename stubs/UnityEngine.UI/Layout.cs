// Stand-in for the UnityEngine.UI layout components (LayoutElement, LayoutGroup and its horizontal and
// vertical kinds, ContentSizeFitter), Mask and CanvasScaler: they hold their values; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// The layout components keep Unity's defaults: -1 for unset sizes, children force-expanded,
    /// and zero padding. Unlike Unity, setting a value marks nothing for a rebuild.
    /// </summary>
    public class LayoutElement : UIBehaviour
    {
        private bool m_IgnoreLayout;
        private float m_MinWidth = -1;
        private float m_MinHeight = -1;
        private float m_PreferredWidth = -1;
        private float m_PreferredHeight = -1;
        private float m_FlexibleWidth = -1;
        private float m_FlexibleHeight = -1;

        public virtual bool ignoreLayout { get { return m_IgnoreLayout; } set { m_IgnoreLayout = value; } }
        public virtual float minWidth { get { return m_MinWidth; } set { m_MinWidth = value; } }
        public virtual float minHeight { get { return m_MinHeight; } set { m_MinHeight = value; } }
        public virtual float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; } }
        public virtual float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; } }
        public virtual float flexibleWidth { get { return m_FlexibleWidth; } set { m_FlexibleWidth = value; } }
        public virtual float flexibleHeight { get { return m_FlexibleHeight; } set { m_FlexibleHeight = value; } }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        private RectOffset m_Padding = new RectOffset(0, 0, 0, 0);
        private TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
        public TextAnchor childAlignment { get { return m_ChildAlignment; } set { m_ChildAlignment = value; } }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        private float m_Spacing;
        private bool m_ChildForceExpandWidth = true;
        private bool m_ChildForceExpandHeight = true;

        public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
        public bool childForceExpandWidth { get { return m_ChildForceExpandWidth; } set { m_ChildForceExpandWidth = value; } }
        public bool childForceExpandHeight { get { return m_ChildForceExpandHeight; } set { m_ChildForceExpandHeight = value; } }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    /// <summary>
    /// Unity's ContentSizeFitter, Mask and CanvasScaler carry settings such as horizontalFit,
    /// showMaskGraphic and uiScaleMode. These classes have none.
    /// </summary>
    public class ContentSizeFitter : UIBehaviour
    {
    }

    public class Mask : UIBehaviour
    {
    }

    public class CanvasScaler : UIBehaviour
    {
    }
}

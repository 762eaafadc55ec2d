// Stand-in for UnityEngine.GameObject: a node of the scene hierarchy holding components. Its
// transform is always a RectTransform. A "placeholder" (a blank object standing for a scene or
// prefab reference that has no data here) gets a component the first time code asks for one.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal readonly Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Asset;              // a root kept outside the scene (a prefab): not ticked, not found
        internal bool m_Placeholder;
        internal bool m_DontDestroyOnLoad;
        private string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every object's transform is a RectTransform here, whereas Unity gives a new
            // GameObject a plain Transform. Code that tests for RectTransform therefore gets true
            // for every object in this stub.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineHost.s_Roots.Add(m_Transform);
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted as a tag here, and FindGameObjectWithTag compares it as is.
            // Unity throws a UnityException when the tag is not defined in the project's tag list,
            // both on set and on lookup.
            set { m_Tag = value; }
        }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            EngineHost.SetActive(this, value);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return m_Transform;   // already a RectTransform
            if (!EngineHost.CanAdd(componentType))
            {
                Debug.LogError("AddComponent: cannot add " + componentType + " to " + name);
                return null;
            }
            EngineHost.BeginDefer();
            try
            {
                return AddComponentInternal(componentType, true);
            }
            finally
            {
                EngineHost.EndDefer();
            }
        }

        // Adds without filling now (fill = true fills it when the outermost defer scope ends);
        // Awake waits for the end of the defer scope too.
        internal Component AddComponentInternal(Type type, bool fill)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (rc.m_Type0 != null && EngineHost.CanAdd(rc.m_Type0) && FindComponent(rc.m_Type0) == null)
                    AddComponentInternal(rc.m_Type0, fill);
            }
            Component c;
            Component.s_Constructing = this;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            finally
            {
                Component.s_Constructing = null;
            }
            c.m_GameObject = this;
            c.m_NeedsFill = fill;
            m_Components.Add(c);
            EngineHost.AddDeferred(c);
            return c;
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            // Unity's GetComponent only looks up a component and gives null when it is missing.
            // Here a placeholder that is not destroyed gets the missing component added instead,
            // if EngineHost.CanAdd allows it. Later lookups then return that same instance.
            if ((object)c == null && m_Placeholder && !m_Destroyed && EngineHost.CanAdd(type))
                c = AddComponent(type);
            return c;
        }

        public T[] GetComponents<T>()
        {
            var result = new List<T>();
            foreach (Component c in m_Components)
                if (c is T) result.Add((T)(object)c);
            return result.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Transform p = m_Transform.m_Parent;
            Collect(this, p == null || p.m_GameObject.activeInHierarchy, includeInactive, result);
            return result.ToArray();
        }

        private static void Collect<T>(GameObject go, bool parentActive, bool includeInactive, List<T> result)
        {
            bool active = parentActive && go.m_ActiveSelf;
            if (!active && !includeInactive) return;
            foreach (Component c in go.m_Components)
                if (c is T) result.Add((T)(object)c);
            foreach (Transform child in go.m_Transform.m_Children)
                Collect(child.m_GameObject, active, includeInactive, result);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy) continue;
                foreach (Component c in t.m_GameObject.m_Components)
                    if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        /// <summary>The first active scene object of that name ("a/b" is a path from a root).</summary>
        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (Transform root in EngineHost.s_Roots)
                {
                    if (root.m_GameObject.name != rootName) continue;
                    Transform t = slash < 0 ? root : root.Find(path.Substring(slash + 1));
                    if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineHost.AllObjects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineHost.AllObjects)
                if (go.m_Tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }
}

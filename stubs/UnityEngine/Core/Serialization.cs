// Not an engine type: what the engine's serializer would do here. Fill gives a component's
// serialized fields the values that blank scene or prefab data deserializes to (placeholders for
// object references); CloneHierarchy copies a GameObject hierarchy for Instantiate, pointing
// references into the copied hierarchy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private const int MaxComponentDepth = 3;
        private const int MaxNesting = 8;

        private static readonly Dictionary<Type, FieldInfo[]> s_FillFields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, FieldInfo[]> s_CopyFields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, bool> s_Copyable = new Dictionary<Type, bool>();

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject);
        }

        // Public or [SerializeField] instance fields, not readonly nor [NonSerialized], not [HideInInspector].
        private static FieldInfo[] FillFields(Type type)
        {
            FieldInfo[] result;
            if (s_FillFields.TryGetValue(type, out result)) return result;
            var list = new List<FieldInfo>();
            for (Type k = type; k != null && !IsEngineBase(k); k = k.BaseType)
            {
                foreach (FieldInfo f in k.GetFields(Declared))
                {
                    // [HideInInspector] fields are skipped and keep their constructed value,
                    // though Unity serializes them like any other field.
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(HideInInspector), false)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                }
            }
            return s_FillFields[type] = list.ToArray();
        }

        // What a clone copies: the serialized fields of the game's types; of the stand-ins' own types
        // every field, since their private state stands for the engine's serialized data.
        private static FieldInfo[] CopyFields(Type type)
        {
            FieldInfo[] result;
            if (s_CopyFields.TryGetValue(type, out result)) return result;
            var list = new List<FieldInfo>();
            for (Type k = type; k != null && !IsEngineBase(k); k = k.BaseType)
            {
                bool standIn = k.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in k.GetFields(Declared))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !IsCopyable(f.FieldType)) continue;
                    if (standIn || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                }
            }
            return s_CopyFields[type] = list.ToArray();
        }

        private static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
                && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System", StringComparison.Ordinal);
        }

        private static bool IsCopyable(Type t)
        {
            bool result;
            if (s_Copyable.TryGetValue(t, out result)) return result;
            s_Copyable[t] = false;  // against cycles
            // Any struct counts here, and a copy takes all of its fields. Unity keeps only
            // [Serializable] structs and only their serialized fields.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) result = true;
            else if (t.IsArray) result = t.GetArrayRank() == 1 && IsCopyable(t.GetElementType());
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) result = IsCopyable(t.GetGenericArguments()[0]);
            else result = IsSerializableClass(t);
            return s_Copyable[t] = result;
        }

        private static object Create(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        // ---- blank data ----

        internal static void Fill(Component c)
        {
            if (c is Transform) return;
            Fill(c, c.m_GameObject, 0, 0);
        }

        private static void Fill(object target, GameObject owner, int componentDepth, int nesting)
        {
            foreach (FieldInfo f in FillFields(target.GetType()))
            {
                object value = f.GetValue(target);
                if (value == null)
                {
                    try
                    {
                        value = Blank(f.FieldType, f.Name, owner, componentDepth, nesting);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);   // a placeholder's constructor failed; the field stays null
                    }
                    if (value != null) f.SetValue(target, value);
                }
                else if (nesting < MaxNesting && IsSerializableClass(value.GetType()))
                {
                    Fill(value, owner, componentDepth, nesting + 1);
                }
            }
        }

        private static object Blank(Type t, string name, GameObject owner, int componentDepth, int nesting)
        {
            if (t == typeof(string)) return string.Empty;
            // A list or array of a type the serializer can't keep stays null, as in the engine.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsCopyable(t.GetElementType()) ? Array.CreateInstance(t.GetElementType(), 0) : null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsCopyable(t.GetGenericArguments()[0]) ? Activator.CreateInstance(t) : null;
            if (t == typeof(GameObject)) return Placeholder(name, owner);
            if (typeof(Component).IsAssignableFrom(t))
            {
                bool isTransform = typeof(Transform).IsAssignableFrom(t);
                if (!isTransform && (!EngineHost.CanAdd(t) || componentDepth >= MaxComponentDepth)) return null;
                GameObject go = Placeholder(name, owner);
                if (isTransform) return go.m_Transform;
                Component c = go.AddComponentInternal(t, false);
                Fill(c, go, componentDepth + 1, 0);
                return c;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (t.IsAbstract) return null;
                Object asset = Create(t) as Object;
                if ((object)asset != null) asset.name = name;
                return asset;
            }
            if (nesting < MaxNesting && !t.IsAbstract && IsSerializableClass(t))
            {
                object o = Create(t);
                if (o != null) Fill(o, owner, componentDepth, nesting + 1);
                return o;
            }
            return null;
        }

        // A scene reference becomes a child of the component's object; a prefab (by its field name) an asset.
        private static GameObject Placeholder(string name, GameObject owner)
        {
            if (name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0)
                return EngineHost.NewAsset(name);
            var go = new GameObject(name);
            go.m_Placeholder = true;
            go.m_Transform.SetParent(owner.m_Transform, false);
            return go;
        }

        // ---- clone ----

        /// <summary>Copies the hierarchy as a new scene root; the caller places it and ends the defer scope.</summary>
        internal static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneNode(source, map, pairs);
            foreach (var p in pairs)
            {
                CopyFields(p.Key, p.Value, map, 0);
                Behaviour b = p.Key as Behaviour;
                if (b != null) ((Behaviour)p.Value).m_Enabled = b.m_Enabled;
            }
            return clone;
        }

        private static GameObject CloneNode(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(source.name);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.m_Placeholder = source.m_Placeholder;
            go.tag = source.tag;
            Transform s = source.m_Transform, t = go.m_Transform;
            t.m_LocalPosition = s.m_LocalPosition;
            t.m_LocalRotation = s.m_LocalRotation;
            t.m_LocalScale = s.m_LocalScale;
            RectTransform sr = (RectTransform)s, tr = (RectTransform)t;
            tr.m_AnchorMin = sr.m_AnchorMin;
            tr.m_AnchorMax = sr.m_AnchorMax;
            tr.m_Pivot = sr.m_Pivot;
            tr.m_SizeDelta = sr.m_SizeDelta;
            map[source] = go;
            map[s] = t;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform) continue;
                Component copy;
                Component.s_Constructing = go;
                try
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                }
                finally
                {
                    Component.s_Constructing = null;
                }
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                EngineHost.AddDeferred(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in s.m_Children)
            {
                GameObject childCopy = CloneNode(child.m_GameObject, map, pairs);
                EngineHost.s_Roots.Remove(childCopy.m_Transform);
                childCopy.m_Transform.m_Parent = t;
                t.m_Children.Add(childCopy.m_Transform);
            }
            return go;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int nesting)
        {
            foreach (FieldInfo f in CopyFields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), map, nesting));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int nesting)
        {
            if (value == null) return null;
            Object o = value as Object;
            if ((object)o != null)
            {
                Object copy;
                return map.TryGetValue(o, out copy) ? copy : o;
            }
            Type t = value.GetType();
            if (t.IsValueType || value is string) return value;
            Array array = value as Array;
            if (array != null)
            {
                Array result = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    result.SetValue(CopyValue(array.GetValue(i), map, nesting), i);
                return result;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var result = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    result.Add(CopyValue(item, map, nesting));
                return result;
            }
            if (nesting >= MaxNesting || !IsSerializableClass(t)) return value;
            // This builds the value's runtime type, so a derived instance in a base-typed field
            // stays derived. Without SerializeReference, Unity copies it as the field's declared
            // type.
            object n = Create(t);
            if (n == null) return value;
            CopyFields(value, n, map, nesting + 1);
            return n;
        }
    }
}

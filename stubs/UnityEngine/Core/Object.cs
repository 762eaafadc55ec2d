// Stand-in for UnityEngine.Object: the base of every engine object and asset. Keeps the engine's
// "a destroyed object equals null", Destroy at the end of the frame, DontDestroyOnLoad, and
// Instantiate as a deep clone of a GameObject's hierarchy (see Serialization.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceID;

        private int m_InstanceID = ++s_NextInstanceID;
        private string m_Name = string.Empty;
        internal bool m_Destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value ?? string.Empty; }

        public int GetInstanceID() { return m_InstanceID; }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null) return false;
            return this == o;
        }

        public override int GetHashCode() { return m_InstanceID; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineHost.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            EngineHost.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component) go = ((Component)target).gameObject;
            // The flag is set on whatever object is passed, child or root. Unity applies
            // DontDestroyOnLoad only to root GameObjects and logs a warning for any other.
            if ((object)go != null) go.m_DontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, null, false, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Clone(original, parent, false, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Clone(original, parent, instantiateInWorldSpace, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, null, true, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Clone(original, parent, true, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        /// <summary>The first component of type T on an active object in the scene, or null.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.AllObjects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                Component c = go.FindComponent(type);
                if (!IsNull(c)) return c;
            }
            return null;
        }

        private static Object Clone(Object original, Transform parent, bool worldSpace, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");

            GameObject source = original as GameObject;
            if ((object)source == null && original is Component) source = ((Component)original).gameObject;
            if ((object)source == null)
            {
                // A plain asset (Material, Sprite...): a field-by-field copy.
                Object copy = (Object)original.MemberwiseClone();
                // MemberwiseClone makes a shallow copy, so the clone shares any list, array or
                // other reference-typed field with the original. Unity's Instantiate instead
                // copies such an asset's serialized data into new instances.
                copy.m_InstanceID = ++s_NextInstanceID;
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone;
            EngineHost.BeginDefer();
            try
            {
                clone = Serialization.CloneHierarchy(source, map);
                clone.name = source.name + "(Clone)";
                Transform t = clone.transform, s = source.transform;
                if (setPose)
                {
                    t.position = position;
                    t.rotation = rotation;
                    if (parent != null) t.SetParent(parent, true);
                }
                else if (parent == null || worldSpace)
                {
                    t.position = s.position;
                    t.rotation = s.rotation;
                    t.localScale = s.lossyScale;
                    if (parent != null) t.SetParent(parent, true);
                }
                else
                {
                    t.SetParent(parent, false);
                }
            }
            finally
            {
                EngineHost.EndDefer();
            }
            if (EngineHost.IsLive(clone)) EngineHost.RaiseOpened(clone);
            return original is GameObject ? clone : map[original];
        }
    }
}

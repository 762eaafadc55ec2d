// Not an engine type: the engine's message lookup. The messages a Behaviour type declares (any
// access, inherited too) are found once per type by name and compiled to delegates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class MessageTable
    {
        private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<Type, MessageTable> s_Tables = new Dictionary<Type, MessageTable>();
        private static readonly Dictionary<(Type, string), Action<Behaviour>> s_ByName = new Dictionary<(Type, string), Action<Behaviour>>();

        internal Action<Behaviour> Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit;
        internal Action<Behaviour, bool> OnApplicationPause, OnApplicationFocus;
        internal bool Ticks;    // has Start or a per-frame message, so it waits for its Start

        internal static MessageTable For(Type type)
        {
            MessageTable t;
            if (s_Tables.TryGetValue(type, out t)) return t;
            t = new MessageTable();
            t.Awake = Get(type, "Awake");
            t.OnEnable = Get(type, "OnEnable");
            t.Update = Get(type, "Update");
            t.FixedUpdate = Get(type, "FixedUpdate");
            t.LateUpdate = Get(type, "LateUpdate");
            t.OnDisable = Get(type, "OnDisable");
            t.OnDestroy = Get(type, "OnDestroy");
            t.OnApplicationQuit = Get(type, "OnApplicationQuit");
            t.OnApplicationPause = GetBool(type, "OnApplicationPause");
            t.OnApplicationFocus = GetBool(type, "OnApplicationFocus");
            MethodInfo start = Find(type, "Start", Type.EmptyTypes);
            if (start != null && start.ReturnType == typeof(IEnumerator) && typeof(MonoBehaviour).IsAssignableFrom(type))
            {
                Func<Behaviour, IEnumerator> routine = Compile<Func<Behaviour, IEnumerator>>(start);
                t.Start = b => ((MonoBehaviour)b).StartCoroutine(routine(b));
            }
            else if (start != null)
            {
                t.Start = Compile<Action<Behaviour>>(start);
            }
            t.Ticks = t.Start != null || t.Update != null || t.FixedUpdate != null || t.LateUpdate != null;
            s_Tables[type] = t;
            return t;
        }

        /// <summary>A parameterless instance method by name, for Invoke.</summary>
        internal static Action<Behaviour> Named(Type type, string name)
        {
            Action<Behaviour> f;
            if (!s_ByName.TryGetValue((type, name), out f))
            {
                f = Get(type, name);
                s_ByName[(type, name)] = f;
            }
            return f;
        }

        private static Action<Behaviour> Get(Type type, string name)
        {
            MethodInfo m = Find(type, name, Type.EmptyTypes);
            return m == null ? null : Compile<Action<Behaviour>>(m);
        }

        private static Action<Behaviour, bool> GetBool(Type type, string name)
        {
            MethodInfo m = Find(type, name, new[] { typeof(bool) });
            return m == null ? null : Compile<Action<Behaviour, bool>>(m);
        }

        private static MethodInfo Find(Type type, string name, Type[] parameters)
        {
            for (Type k = type; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour); k = k.BaseType)
            {
                MethodInfo m = k.GetMethod(name, Declared, null, parameters, null);
                if (m != null && !m.IsAbstract && !m.ContainsGenericParameters) return m;
            }
            return null;
        }

        private static T Compile<T>(MethodInfo m) where T : Delegate
        {
            ParameterExpression b = Expression.Parameter(typeof(Behaviour), "b");
            var args = new List<ParameterExpression> { b };
            var callArgs = new List<Expression>();
            foreach (ParameterInfo p in m.GetParameters())
            {
                ParameterExpression a = Expression.Parameter(p.ParameterType, p.Name);
                args.Add(a);
                callArgs.Add(a);
            }
            Expression call = Expression.Call(Expression.Convert(b, m.DeclaringType), m, callArgs);
            return Expression.Lambda<T>(call, args).Compile();
        }
    }
}

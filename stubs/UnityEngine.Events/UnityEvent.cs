// Stand-in for UnityEngine.Events (UnityEvent, UnityEvent<T0>, UnityAction): runtime listeners plus inspector-bound (persistent) calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // Inspector-bound calls: a target object and a method name, invoked by reflection.
        [NonSerialized] internal List<KeyValuePair<Object, string>> persistentCalls = new List<KeyValuePair<Object, string>>();

        /// <summary>
        /// Public here; in Unity persistent calls come from the inspector or the editor-only
        /// UnityEventTools, not from runtime code.
        /// </summary>
        public void AddPersistentCall(Object target, string methodName)
        {
            persistentCalls.Add(new KeyValuePair<Object, string>(target, methodName));
        }

        // For Instantiate: the clone gets the source's persistent calls with each target passed through remap
        // (so references into the cloned hierarchy point at the clone) and no runtime listeners, as in Unity.
        internal void CopyPersistentCallsFrom(UnityEventBase source, Func<Object, Object> remap)
        {
            var calls = new List<KeyValuePair<Object, string>>();
            foreach (var c in source.persistentCalls)
                calls.Add(new KeyValuePair<Object, string>(remap != null ? remap(c.Key) : c.Key, c.Value));
            persistentCalls = calls;
            ClearRuntimeListeners();
        }

        internal abstract void ClearRuntimeListeners();

        public abstract void RemoveAllListeners();

        protected void InvokePersistent(bool hasArg, object arg)
        {
            foreach (var call in persistentCalls.ToArray())
            {
                Object target = call.Key;
                if (target == null) continue;
                MethodInfo method = FindMethod(target.GetType(), call.Value, hasArg ? arg?.GetType() : null);
                if (method == null)
                {
                    Debug.LogError("UnityEvent: no method " + call.Value + " on " + target.GetType().FullName);
                    continue;
                }
                ParameterInfo[] ps = method.GetParameters();
                // A one-parameter method on a no-argument event gets its parameter type's default
                // here; Unity passes the constant argument set in the inspector.
                object[] args = ps.Length == 0 ? null
                    : new object[] { hasArg ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                method.Invoke(target, args);
            }
        }

        private static MethodInfo FindMethod(Type type, string name, Type argType)
        {
            MethodInfo noArg = null, oneArg = null;
            for (Type t = type; t != null && oneArg == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && noArg == null) noArg = m;
                    else if (ps.Length == 1 && oneArg == null && (argType == null || ps[0].ParameterType.IsAssignableFrom(argType))) oneArg = m;
                }
            }
            // Chooses by name alone, preferring the one-parameter overload when an argument is
            // passed; Unity matches the signature stored with each persistent call.
            return argType != null ? (oneArg ?? noArg) : (noArg ?? oneArg);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public override void RemoveAllListeners() { listeners.Clear(); }
        internal override void ClearRuntimeListeners() { listeners = new List<UnityAction>(); }

        public void Invoke()
        {
            InvokePersistent(false, null);
            foreach (UnityAction l in listeners.ToArray()) l();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public override void RemoveAllListeners() { listeners.Clear(); }
        internal override void ClearRuntimeListeners() { listeners = new List<UnityAction<T0>>(); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(true, arg0);
            foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0);
        }
    }
}

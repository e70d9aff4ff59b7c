// Stand-in for UnityEngine.Events: UnityAction, and UnityEvent with runtime listeners and the
// persistent calls that the editor stores in a scene (here added by the host's scene builder).
// Not Unity: only what this project's scripts and its host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase {
        sealed class PersistentCall {
            internal Object target;
            internal string method;
            internal object[] arguments;
        }
        List<PersistentCall> calls = new List<PersistentCall>();

        /// <summary>
        /// A call to a public method (or property setter, set_Name) of target, with the fixed
        /// arguments given, or else with the event's own arguments.
        /// </summary>
        public void AddPersistentListener(Object target, string method, params object[] arguments) {
            calls.Add(new PersistentCall { target = target, method = method, arguments = arguments });
        }

        /// <summary>Persistent calls first, skipping destroyed targets.</summary>
        protected void InvokePersistent(params object[] eventArguments) {
            foreach (var call in calls.ToArray()) {
                if (call.target == null) continue;
                var args = call.arguments.Length > 0 ? call.arguments : eventArguments;
                var m = call.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .First(x => x.Name == call.method && x.GetParameters().Length == args.Length);
                m.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        /// <summary>A copy with the persistent calls only, re-targeted through the clone's map.</summary>
        internal UnityEventBase Clone(Dictionary<Object, Object> map) {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.calls = calls.Select(c => new PersistentCall { target = (Object)Engine.CloneValue(c.target, map), method = c.method, arguments = c.arguments }).ToList();
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke() {
            InvokePersistent();
            foreach (var l in listeners.ToArray()) l();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0) {
            InvokePersistent(arg0);
            foreach (var l in listeners.ToArray()) l(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase {
        readonly List<UnityAction<T0, T1>> listeners = new List<UnityAction<T0, T1>>();
        public void AddListener(UnityAction<T0, T1> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) {
            InvokePersistent(arg0, arg1);
            foreach (var l in listeners.ToArray()) l(arg0, arg1);
        }
    }
}

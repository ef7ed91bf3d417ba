// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent, which keeps its listeners
// in order. Listeners added while the host builds a scene or a prefab are the persistent ones (as if
// set in the inspector): Instantiate copies those, not the ones scripts add at run time.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CloneWith(System.Func<System.Delegate, System.Delegate> remap);
    }

    public class UnityEvent : UnityEventBase
    {
        private List<UnityAction> persistent = new List<UnityAction>();
        private List<UnityAction> runtime = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            (Host.Building ? persistent : runtime).Add(call);
        }

        public void RemoveAllListeners() { runtime.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction a in persistent.ToArray()) a();
            foreach (UnityAction a in runtime.ToArray()) a();
        }

        internal override UnityEventBase CloneWith(System.Func<System.Delegate, System.Delegate> remap)
        {
            UnityEvent e = (UnityEvent)MemberwiseClone();
            e.persistent = persistent.ConvertAll(a => (UnityAction)remap(a));
            e.runtime = new List<UnityAction>();
            return e;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private List<UnityAction<T0>> persistent = new List<UnityAction<T0>>();
        private List<UnityAction<T0>> runtime = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            (Host.Building ? persistent : runtime).Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in persistent.ToArray()) a(arg0);
            foreach (UnityAction<T0> a in runtime.ToArray()) a(arg0);
        }

        internal override UnityEventBase CloneWith(System.Func<System.Delegate, System.Delegate> remap)
        {
            UnityEvent<T0> e = (UnityEvent<T0>)MemberwiseClone();
            e.persistent = persistent.ConvertAll(a => (UnityAction<T0>)remap(a));
            e.runtime = new List<UnityAction<T0>>();
            return e;
        }
    }
}

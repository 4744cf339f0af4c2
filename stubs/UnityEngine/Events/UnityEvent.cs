// Stand-in for Unity's UnityEngine.Events.UnityEvent and UnityEvent<T0>: events with persistent (scene-wired) and
// runtime listeners; Invoke calls the persistent ones, then the runtime ones.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddRuntimeCall(call);
        }

        public void Invoke()
        {
            Delegate[] runtime = GetRuntimeCallsSnapshot();
            InvokePersistentCalls(false, null);
            foreach (Delegate call in runtime)
            {
                ((UnityAction)call)();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        internal override Type EventArgumentType
        {
            get { return typeof(T0); }
        }

        public void AddListener(UnityAction<T0> call)
        {
            AddRuntimeCall(call);
        }

        public void Invoke(T0 arg0)
        {
            Delegate[] runtime = GetRuntimeCallsSnapshot();
            InvokePersistentCalls(true, arg0);
            foreach (Delegate call in runtime)
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}

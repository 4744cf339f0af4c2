// Stand-in for Unity's serialized persistent listener entry (what the editor stores for each listener wired in a scene).
using System;

namespace UnityEngine.Events
{
    // How a persistent listener gets its argument: EventDefined passes the event's own argument when the method takes
    // one parameter (else calls it without arguments); the others pass the entry's static argument of that type.
    public enum PersistentListenerMode
    {
        EventDefined,
        Int,
        Float,
        String,
        Bool
    }

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public PersistentListenerMode mode;
        public int intArgument;
        public float floatArgument;
        public string stringArgument;
        public bool boolArgument;
    }
}

// Stand-in for Unity's serialized persistent listener entry (what the editor stores for each listener wired in a scene).
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
    }
}

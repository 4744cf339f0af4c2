// Stand-in for Unity's UnityEngine.Events.UnityEventBase: the listeners shared by UnityEvent and UnityEvent<T>.
// Persistent listeners (a target object and a method name, as a scene wires them) are serialized, so Instantiate copies
// them and points their targets into the copy; runtime listeners (AddListener) are not serialized.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        private const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
            | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        [SerializeField]
        private List<PersistentCall> persistentCalls = new List<PersistentCall>();

        [NonSerialized]
        private List<Delegate> runtimeCalls;

        // The type of the argument Invoke passes, or null for an event without one.
        internal virtual Type EventArgumentType
        {
            get { return null; }
        }

        // The stand-in's substitute for wiring a listener in Unity's editor: calls target.methodName when the event is
        // invoked, with the event's argument if that method takes one parameter of its type, else without arguments.
        public void AddPersistentListener(Object target, string methodName)
        {
            AddPersistentCall(new PersistentCall { target = target, methodName = methodName });
        }

        private List<PersistentCall> PersistentCalls
        {
            get { return persistentCalls ?? (persistentCalls = new List<PersistentCall>()); }
        }

        internal List<Delegate> RuntimeCalls
        {
            get { return runtimeCalls ?? (runtimeCalls = new List<Delegate>()); }
        }

        internal void AddRuntimeCall(Delegate call)
        {
            if (call != null)
            {
                RuntimeCalls.Add(call);
            }
        }

        // Persistent listeners first (those whose target was destroyed are skipped), then runtime ones; listeners
        // added or removed during the call take effect from the next Invoke.
        internal void InvokePersistentCalls(bool hasArgument, object argument)
        {
            foreach (PersistentCall call in PersistentCalls.ToArray())
            {
                if (call == null || call.target == null)
                {
                    continue;
                }
                MethodInfo method = FindMethod(call, out bool passEventArgument);
                // Unity skips a persistent listener whose method it can't find, but this stub
                // throws instead.
                if (method == null)
                {
                    throw new InvalidOperationException(DescribeMissingMethod(call));
                }
                object[] arguments = passEventArgument ? new[] { hasArgument ? argument : null } : new object[0];
                try
                {
                    method.Invoke(method.IsStatic ? null : call.target, arguments);
                }
                catch (TargetInvocationException exception) when (exception.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                }
            }
        }

        internal Delegate[] GetRuntimeCallsSnapshot()
        {
            return RuntimeCalls.ToArray();
        }

        private void AddPersistentCall(PersistentCall call)
        {
            if (call.target == null)
            {
                throw new ArgumentNullException("target", "A persistent listener needs a live target object.");
            }
            if (FindMethod(call, out bool _) == null)
            {
                throw new ArgumentException(DescribeMissingMethod(call), "methodName");
            }
            PersistentCalls.Add(call);
        }

        private MethodInfo FindMethod(PersistentCall call, out bool passEventArgument)
        {
            passEventArgument = false;
            Type eventType = EventArgumentType;
            MethodInfo withoutArguments = null;
            for (Type type = call.target.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(AnyMethod))
                {
                    if (method.Name != call.methodName || method.ContainsGenericParameters)
                    {
                        continue;
                    }
                    ParameterInfo[] parameters = method.GetParameters();
                    if (parameters.Length == 1 && eventType != null
                        && parameters[0].ParameterType.IsAssignableFrom(eventType))
                    {
                        passEventArgument = true;
                        return method;
                    }
                    else if (parameters.Length == 0 && withoutArguments == null)
                    {
                        withoutArguments = method;
                    }
                }
            }
            return withoutArguments;
        }

        private string DescribeMissingMethod(PersistentCall call)
        {
            string expected = EventArgumentType != null ? "one " + EventArgumentType.Name + " parameter or none" : "no parameters";
            string targetType = ReferenceEquals(call.target, null) ? "null" : call.target.GetType().FullName;
            return "No method " + targetType + "." + call.methodName + " with " + expected + " for a persistent listener of "
                + GetType().Name + ".";
        }
    }
}

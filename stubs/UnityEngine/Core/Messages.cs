// Stand-in machinery (not Unity's) for GameObject.SendMessage: calls the named method, of any access, on every
// MonoBehaviour of an active object that has it (enabled or not), passing the argument when the method takes one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Messages
    {
        private const BindingFlags AnyInstance =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        internal static void Send(GameObject gameObject, string methodName, object value, bool hasValue)
        {
            // A message no component receives is dropped without a log here; Unity logs an error
            // for that unless DontRequireReceiver is given.
            if (gameObject.activeInHierarchy)
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    if (!(component is MonoBehaviour) || component.isDestroyed)
                    {
                        continue;
                    }
                    MethodInfo[] candidates = Candidates(component.GetType(), methodName);
                    MethodInfo withArgument = candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && Accepts(m.GetParameters()[0].ParameterType, value));
                    MethodInfo withoutArgument = candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
                    if (hasValue && withArgument != null)
                    {
                        Lifecycle.Invoke(component, withArgument, new[] { value });
                    }
                    else if (withoutArgument != null)
                    {
                        Lifecycle.Invoke(component, withoutArgument, null);
                    }
                    else if (candidates.Length > 0)
                    {
                        Debug.LogError("Failed to call function " + methodName + " of class " + component.GetType().Name
                            + ": its parameters do not match the message.");
                    }
                }
            }
        }

        private static bool Accepts(Type parameterType, object value)
        {
            if (value == null)
            {
                return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null;
            }
            return parameterType.IsInstanceOfType(value);
        }

        private static MethodInfo[] Candidates(Type type, string name)
        {
            if (!cache.TryGetValue((type, name), out MethodInfo[] found))
            {
                var methods = new List<MethodInfo>();
                for (Type current = type; current != null && current != typeof(MonoBehaviour); current = current.BaseType)
                {
                    methods.AddRange(current.GetMethods(AnyInstance).Where(m => m.Name == name && m.GetParameters().Length <= 1
                        && !methods.Any(known => known.GetBaseDefinition() == m.GetBaseDefinition())));
                }
                found = methods.ToArray();
                cache[(type, name)] = found;
            }
            return found;
        }
    }
}

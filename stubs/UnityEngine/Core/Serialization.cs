// Stand-in machinery (not Unity's): which fields Unity's serializer would store, shared by Instantiate and Resources.
// Project types: public or [SerializeField] fields, not static/readonly/[NonSerialized], of a serializable type.
// The stand-ins' own (built-in) types: all their instance fields of a serializable type, whatever their access,
// as Unity keeps a built-in component's state. The core bases (Object, Component, Behaviour, MonoBehaviour,
// ScriptableObject, Transform) are handled by hand.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Serialization
    {
        private const BindingFlags AnyInstance =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        private static readonly HashSet<Type> coreTypes = new HashSet<Type>
        {
            typeof(object), typeof(ValueType), typeof(Object), typeof(Component), typeof(Behaviour),
            typeof(MonoBehaviour), typeof(ScriptableObject), typeof(Transform), typeof(GameObject)
        };

        internal static bool IsBuiltIn(Type type)
        {
            return type.Assembly == typeof(Object).Assembly;
        }

        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (!fieldCache.TryGetValue(type, out FieldInfo[] fields))
            {
                var found = new List<FieldInfo>();
                for (Type current = type; current != null && !coreTypes.Contains(current); current = current.BaseType)
                {
                    found.AddRange(current.GetFields(AnyInstance).Where(IsSerialized));
                }
                fields = found.ToArray();
                fieldCache[type] = fields;
            }
            return fields;
        }

        private static bool IsSerialized(FieldInfo field)
        {
            if (field.IsStatic || field.IsLiteral || field.IsNotSerialized || !CanSerialize(field.FieldType))
            {
                return false;
            }
            if (IsBuiltIn(field.DeclaringType))
            {
                return true;
            }
            return !field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField), true));
        }

        // Unity's serializer never leaves a serialized field of a [Serializable] class type null: it holds a new instance.
        internal static void CreateMissingFields(object target)
        {
            foreach (FieldInfo field in SerializedFields(target.GetType()))
            {
                Type type = field.FieldType;
                if (field.GetValue(target) == null && !type.IsArray && !typeof(Object).IsAssignableFrom(type)
                    && type != typeof(string) && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    field.SetValue(target, Activator.CreateInstance(type));
                }
            }
        }

        internal static bool CanSerialize(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsPointer || type.IsInterface || type.IsAbstract)
            {
                return false;
            }
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && CanSerialize(type.GetElementType());
            }
            if (IsList(type))
            {
                return CanSerialize(type.GetGenericArguments()[0]);
            }
            if (type.Assembly == typeof(object).Assembly || type.Namespace != null && type.Namespace.StartsWith("System"))
            {
                return false;
            }
            if (type.IsValueType && IsBuiltIn(type))
            {
                return true;
            }
            // A stand-in's own class counts when a base class is [Serializable] (e.g. Button.ButtonClickedEvent).
            for (Type current = type; current != null; current = IsBuiltIn(type) ? current.BaseType : null)
            {
                if ((current.Attributes & TypeAttributes.Serializable) != 0)
                {
                    return true;
                }
            }
            return false;
        }

        internal static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        // A new instance as Unity's serializer makes one: the parameterless constructor when there is one.
        internal static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}

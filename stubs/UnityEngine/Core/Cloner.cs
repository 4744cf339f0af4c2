// Stand-in machinery (not Unity's) for Object.Instantiate: copies a whole hierarchy (or a scriptable object),
// copying serialized fields deeply and pointing every reference into the original hierarchy at its copy,
// including references held inside [Serializable] objects such as UnityEvent listeners. Then the copy, when it
// lands active in the scene, gets Awake and OnEnable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Cloner
    {
        private const int MaxDepth = 10;

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (!(original is GameObject) && !(original is Component))
            {
                Object copy = (Object)Serialization.CreateInstance(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject sourceRoot = original is GameObject gameObject ? gameObject : ((Component)original).gameObject;
            var pairs = new List<(Component, Component)>();
            GameObject root = CloneTree(sourceRoot, null, map, pairs);
            foreach ((Component source, Component copy) in pairs)
            {
                CopyComponent(source, copy, map);
            }
            root.name = sourceRoot.name + "(Clone)";
            root.isAssetRoot = false;

            Transform transform = root.transform;
            if (parent != null)
            {
                if (worldPositionStays)
                {
                    transform.localPosition = sourceRoot.transform.position;
                    transform.localRotation = sourceRoot.transform.rotation;
                    transform.localScale = sourceRoot.transform.lossyScale;
                }
                transform.SetParent(parent, worldPositionStays);
            }
            Lifecycle.OnActivationChanged(root);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name, parent == null);
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            copy.layer = source.layer;
            copy.activeSelfFlag = source.activeSelfFlag;
            map[source] = copy;
            foreach (Component component in source.components)
            {
                Component componentCopy = copy.AddComponentRaw(component.GetType());
                map[component] = componentCopy;
                pairs.Add((component, componentCopy));
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, map, pairs);
            }
            return copy;
        }

        private static void CopyComponent(Component source, Component copy, Dictionary<Object, Object> map)
        {
            if (source is Transform sourceTransform)
            {
                var copyTransform = (Transform)copy;
                copyTransform.localPosition = sourceTransform.localPosition;
                copyTransform.localRotation = sourceTransform.localRotation;
                copyTransform.localScale = sourceTransform.localScale;
            }
            if (source is Behaviour sourceBehaviour)
            {
                ((Behaviour)copy).enabledFlag = sourceBehaviour.enabledFlag;
            }
            CopyFields(source, copy, map, 0);
        }

        private static void CopyFields(object source, object copy, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo field in Serialization.SerializedFields(source.GetType()))
            {
                field.SetValue(copy, CopyValue(field.GetValue(source), map, depth));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // Here a null value stays null. Unity's serializer never leaves a serialized field of
            // a custom serializable class, array or list null: the clone gets an empty instance
            // instead.
            if (value == null)
            {
                return null;
            }
            if (value is Object reference)
            {
                return map.TryGetValue(reference, out Object counterpart) ? counterpart : reference;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || (type.IsValueType && Serialization.IsBuiltIn(type)))
            {
                return value;
            }
            if (depth >= MaxDepth || !Serialization.CanSerialize(type))
            {
                return null;
            }
            if (value is Array array)
            {
                Array arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return arrayCopy;
            }
            if (Serialization.IsList(type))
            {
                var listCopy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    listCopy.Add(CopyValue(item, map, depth + 1));
                }
                return listCopy;
            }
            object copy = Serialization.CreateInstance(type);
            CopyFields(value, copy, map, depth + 1);
            return copy;
        }
    }
}

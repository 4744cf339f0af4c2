// Stand-in for Unity's UnityEngine.GameObject: a named, layered, activatable holder of components with a Transform.
// Adding a component runs its Awake/OnEnable at once when the object is active in the scene (see Lifecycle).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool isAssetRoot;
        private string gameObjectName;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool isAssetRoot)
        {
            gameObjectName = name ?? string.Empty;
            this.isAssetRoot = isAssetRoot;
            AddComponentRaw(typeof(Transform));
            Lifecycle.RegisterObject(this);
        }

        internal override string GetName()
        {
            return gameObjectName;
        }

        internal override void SetName(string value)
        {
            gameObjectName = value ?? string.Empty;
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error for
        /// any other value.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return activeSelfFlag && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        // True for objects under a Driver.CreatePrefab root or a loaded prefab: they get no lifecycle.
        internal bool IsAsset
        {
            get
            {
                Transform current = transform;
                while (current.parentTransform != null)
                {
                    current = current.parentTransform;
                }
                return current.gameObject.isAssetRoot;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            if (wasActive != activeInHierarchy)
            {
                Lifecycle.OnActivationChanged(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes<RequireComponent>(true))
            {
                // Only the first required type is checked and added in this stub; Unity's
                // RequireComponent can name up to three types and adds each missing one.
                if (require.m_Type0 != null && GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            Component component = AddComponentRaw(componentType);
            Lifecycle.OnComponentAdded(component);
            return component;
        }

        // Adds without requirements or lifecycle; a RectTransform takes the place of the plain Transform.
        internal Component AddComponentRaw(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType) && components.Count > 0)
            {
                Transform current = transform;
                if (componentType.IsInstanceOfType(current))
                {
                    return current;
                }
                var replacement = (Transform)Activator.CreateInstance(componentType, true);
                replacement.owner = this;
                replacement.TakeOver(current);
                components[0] = replacement;
                return replacement;
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.owner = this;
            Serialization.CreateMissingFields(component);
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    return match;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }

        private static void CollectInChildren<T>(GameObject gameObject, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in gameObject.components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            foreach (Transform child in gameObject.transform.children)
            {
                CollectInChildren(child.gameObject, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform current = transform; current != null; current = current.parent)
            {
                if (current.gameObject.activeInHierarchy)
                {
                    T found = current.gameObject.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// options is ignored by both overloads in this stub; in Unity, RequireReceiver makes a
        /// message that no component handles log an error, and DontRequireReceiver suppresses that
        /// error.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Messages.Send(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Messages.Send(this, methodName, value, true);
        }
    }
}

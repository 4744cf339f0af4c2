// Stand-in machinery (not Unity's): the object registry and Unity's documented script lifecycle order.
// Awake/OnEnable when an object becomes active in the scene (held back while a scene is being built), Start before
// the first Update, OnDisable/OnDestroy, the per-frame loop and end-of-frame destruction. Asset-space objects get none.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Lifecycle
    {
        private const BindingFlags AnyInstance =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> awoken = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> held = new List<MonoBehaviour>();
        private static readonly List<Object> pendingDestroys = new List<Object>();
        private static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();
        private static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
        private static MonoBehaviour[] sorted;
        private static int holdDepth;

        internal static bool InFrame;

        internal static void RegisterObject(GameObject gameObject)
        {
            objects.Add(gameObject);
        }

        internal static List<GameObject> SceneObjects()
        {
            return objects.Where(o => !o.isDestroyed && !o.IsAsset).ToList();
        }

        internal static List<GameObject> SceneRoots()
        {
            return objects.Where(o => !o.isDestroyed && o.transform.parentTransform == null && !o.isAssetRoot).ToList();
        }

        internal static void SetExecutionOrder(Type type, int order)
        {
            executionOrder[type] = order;
            sorted = null;
        }

        private static int OrderOf(MonoBehaviour behaviour)
        {
            return executionOrder.TryGetValue(behaviour.GetType(), out int order) ? order : 0;
        }

        internal static void OnComponentAdded(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                Refresh(behaviour);
            }
        }

        internal static void OnActivationChanged(GameObject gameObject)
        {
            if (gameObject.IsAsset)
            {
                return;
            }
            foreach (GameObject member in Hierarchy(gameObject))
            {
                foreach (Component component in member.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        Refresh(behaviour);
                    }
                }
            }
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object's activation and its enabled flag.
        internal static void Refresh(MonoBehaviour behaviour)
        {
            if (behaviour.isDestroyed || behaviour.owner == null || behaviour.owner.IsAsset)
            {
                return;
            }
            bool active = behaviour.owner.activeInHierarchy;
            if (!behaviour.awoken)
            {
                if (!active)
                {
                    return;
                }
                if (holdDepth > 0)
                {
                    if (!behaviour.held)
                    {
                        behaviour.held = true;
                        held.Add(behaviour);
                    }
                    return;
                }
                behaviour.awoken = true;
                awoken.Add(behaviour);
                sorted = null;
                Call(behaviour, "Awake");
            }
            if (behaviour.isDestroyed)
            {
                return;
            }
            active = behaviour.owner.activeInHierarchy;
            bool shouldBeEnabled = active && behaviour.enabled;
            if (shouldBeEnabled && !behaviour.enableCalled)
            {
                behaviour.enableCalled = true;
                Call(behaviour, "OnEnable");
            }
            else if (!shouldBeEnabled && behaviour.enableCalled)
            {
                behaviour.enableCalled = false;
                Call(behaviour, "OnDisable");
            }
            if (!active)
            {
                Coroutines.StopAll(behaviour);
            }
        }

        internal static List<GameObject> Hierarchy(GameObject root)
        {
            var result = new List<GameObject>();
            AddHierarchy(root, result);
            return result;
        }

        private static void AddHierarchy(GameObject gameObject, List<GameObject> result)
        {
            result.Add(gameObject);
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                AddHierarchy(child.gameObject, result);
            }
        }

        // Builds a scene with Awake held back, then runs Awake + OnEnable in script execution order.
        internal static void BuildScene(Action build)
        {
            holdDepth++;
            try
            {
                build();
            }
            finally
            {
                holdDepth--;
            }
            List<MonoBehaviour> pending = held.OrderBy(OrderOf).ToList();
            held.Clear();
            foreach (MonoBehaviour behaviour in pending)
            {
                behaviour.held = false;
                Refresh(behaviour);
            }
        }

        internal static void RunFrame()
        {
            InFrame = true;
            try
            {
                RunStarts();
                // FixedUpdate and one physics step of Time.fixedDeltaTime run exactly once per
                // frame here; Unity runs them zero or more times per frame, as many as the elapsed
                // game time calls for.
                RunMessage("FixedUpdate");
                PhysicsWorld.Step(Time.fixedDeltaTime);
                RunMessage("Update");
                Coroutines.ResumeAll();
                RunMessage("LateUpdate");
                ProcessDestroys();
            }
            finally
            {
                InFrame = false;
            }
        }

        private static MonoBehaviour[] Sorted()
        {
            if (sorted == null)
            {
                sorted = awoken.OrderBy(OrderOf).ToArray();
            }
            return sorted;
        }

        private static void RunStarts()
        {
            bool startedAny = true;
            while (startedAny)
            {
                startedAny = false;
                foreach (MonoBehaviour behaviour in Sorted())
                {
                    if (!behaviour.started && !behaviour.isDestroyed && behaviour.isActiveAndEnabled)
                    {
                        behaviour.started = true;
                        startedAny = true;
                        if (Call(behaviour, "Start") is IEnumerator routine && behaviour.isActiveAndEnabled)
                        {
                            Coroutines.Start(behaviour, routine);
                        }
                    }
                }
            }
        }

        private static void RunMessage(string message)
        {
            foreach (MonoBehaviour behaviour in Sorted())
            {
                if (behaviour.started && !behaviour.isDestroyed && behaviour.isActiveAndEnabled)
                {
                    Call(behaviour, message);
                }
            }
        }

        // Finds a parameterless lifecycle message of any access, declared on the type or a base type.
        private static MethodInfo FindMessage(Type type, string name)
        {
            if (messageCache.TryGetValue((type, name), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type current = type; current != null && current != typeof(MonoBehaviour) && found == null; current = current.BaseType)
            {
                found = current.GetMethods(AnyInstance).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
            }
            messageCache[(type, name)] = found;
            return found;
        }

        internal static object Call(MonoBehaviour behaviour, string name)
        {
            MethodInfo method = FindMessage(behaviour.GetType(), name);
            return method == null ? null : Invoke(behaviour, method, null);
        }

        // Calls a script method as Unity does: an exception is logged and the caller carries on.
        internal static object Invoke(object target, MethodInfo method, object[] arguments)
        {
            try
            {
                return method.Invoke(target, arguments);
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogException(exception.InnerException ?? exception);
                return null;
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (!pendingDestroys.Contains(obj))
            {
                pendingDestroys.Add(obj);
            }
        }

        internal static void ProcessDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                Object[] batch = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.isDestroyed)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                DestroyGameObject(gameObject);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour behaviour)
                {
                    EndBehaviour(behaviour);
                }
                component.owner.components.Remove(component);
                component.isDestroyed = true;
            }
            else
            {
                obj.isDestroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject root)
        {
            List<GameObject> members = Hierarchy(root);
            foreach (GameObject member in members)
            {
                foreach (Component component in member.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && behaviour.enableCalled)
                    {
                        behaviour.enableCalled = false;
                        Call(behaviour, "OnDisable");
                    }
                }
            }
            foreach (GameObject member in members)
            {
                foreach (Component component in member.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        EndBehaviour(behaviour);
                    }
                }
            }
            Transform parent = root.transform.parentTransform;
            if (parent != null)
            {
                parent.children.Remove(root.transform);
            }
            foreach (GameObject member in members)
            {
                foreach (Component component in member.components)
                {
                    component.isDestroyed = true;
                }
                member.isDestroyed = true;
                objects.Remove(member);
            }
        }

        private static void EndBehaviour(MonoBehaviour behaviour)
        {
            if (behaviour.enableCalled)
            {
                behaviour.enableCalled = false;
                Call(behaviour, "OnDisable");
            }
            Coroutines.StopAll(behaviour);
            if (behaviour.awoken)
            {
                Call(behaviour, "OnDestroy");
                awoken.Remove(behaviour);
                sorted = null;
            }
            if (behaviour.held)
            {
                behaviour.held = false;
                held.Remove(behaviour);
            }
        }

        internal static void DestroySceneObjects()
        {
            foreach (GameObject root in SceneRoots())
            {
                DestroyNow(root);
            }
            pendingDestroys.RemoveAll(o => o.isDestroyed);
        }

        internal static void DestroyEverything()
        {
            DestroySceneObjects();
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.transform.parentTransform == null)
                {
                    DestroyNow(gameObject);
                }
            }
            objects.Clear();
            awoken.Clear();
            held.Clear();
            pendingDestroys.Clear();
            sorted = null;
        }
    }
}

// Stand-in for Unity's UnityEngine.Object: the base of every engine object. A destroyed object compares equal
// to null (as Unity's native-backed objects do), Instantiate deep-copies, Destroy acts at the end of the frame.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        private static int nextInstanceId = 1;

        private readonly int instanceId = nextInstanceId++;
        private string objectName = string.Empty;

        internal bool isDestroyed;

        /// <summary>
        /// A destroyed object still gets and sets its name in this stub; Unity throws a
        /// MissingReferenceException when the name of a destroyed object is read.
        /// </summary>
        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return objectName;
        }

        internal virtual void SetName(string value)
        {
            objectName = value ?? string.Empty;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return isDestroyed;
            }
            return other is Object otherObject && this == otherObject;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        private static bool IsNull(Object value)
        {
            return ReferenceEquals(value, null) || value.isDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object value)
        {
            return !IsNull(value);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, worldPositionStays);
        }

        // Destroys at the end of the current frame (or of the next frame the driver runs).
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                Lifecycle.ScheduleDestroy(obj);
            }
        }

        // Components of type T on the scene's active objects.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject gameObject in Lifecycle.SceneObjects())
            {
                if (!gameObject.activeInHierarchy)
                {
                    continue;
                }
                // Only components are matched, so FindObjectsOfType<GameObject>() gives an empty
                // array in this stub; Unity returns the active GameObjects.
                foreach (Component component in gameObject.components)
                {
                    if (component is T match)
                    {
                        found.Add(match);
                    }
                }
            }
            return found.ToArray();
        }
    }
}

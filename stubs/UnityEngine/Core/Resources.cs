// Stand-in for Unity's UnityEngine.Resources: assets read from <app folder>/Resources/<path>.json, either a
// ScriptableObject's fields ({"$type": ..., fields}) or a prefab ({"$prefab": object}), filled by reflection into
// the fields Unity would serialize. Each asset is loaded once. Sprite and texture paths load as blank placeholders
// named after the path (art is not shipped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();
        private static Dictionary<string, Type> typesByName;

        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            Type placeholderType = PlaceholderType(type);
            if (placeholderType != null)
            {
                // A sprite or texture path never gives null here, even when no asset exists at it,
                // unlike Unity's Load, which returns null for a missing asset.
                if (!placeholders.TryGetValue((path, placeholderType), out Object placeholder))
                {
                    placeholder = (Object)Activator.CreateInstance(placeholderType);
                    placeholder.name = path;
                    placeholders[(path, placeholderType)] = placeholder;
                }
                return placeholder;
            }
            Object asset = LoadAsset(path);
            if (asset is GameObject root && typeof(Component).IsAssignableFrom(type))
            {
                return root.GetComponent(type);
            }
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }

        // The asset at path if it is a T (the app names single assets only, never a folder).
        public static T[] LoadAll<T>(string path) where T : Object
        {
            T single = Load<T>(path);
            // Unity's LoadAll given a folder returns every asset of type T inside it; here a
            // folder path gives an empty array unless a json file of that exact name exists.
            return single == null ? new T[0] : new[] { single };
        }

        internal static void ClearCache()
        {
            assets.Clear();
            placeholders.Clear();
        }

        private static Type PlaceholderType(Type requested)
        {
            Assembly stubs = typeof(Object).Assembly;
            Type sprite = stubs.GetType("UnityEngine.Sprite");
            Type texture = stubs.GetType("UnityEngine.Texture");
            if (sprite != null && sprite.IsAssignableFrom(requested))
            {
                return sprite;
            }
            if (texture != null && texture.IsAssignableFrom(requested))
            {
                return requested.IsAbstract || requested == texture ? stubs.GetType("UnityEngine.Texture2D") : requested;
            }
            return null;
        }

        private static Object LoadAsset(string path)
        {
            if (assets.TryGetValue(path, out Object cached))
            {
                return cached;
            }
            string file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file),
                new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                JsonElement json = document.RootElement;
                string assetName = Path.GetFileName(path);
                if (json.TryGetProperty("$prefab", out JsonElement prefabJson))
                {
                    var prefab = new PrefabReader(path);
                    GameObject root = prefab.Build(prefabJson, null, assetName);
                    assets[path] = root;
                    prefab.FillAll();
                    return root;
                }
                Type type = ResolveType(json, typeof(ScriptableObject), path);
                var asset = ScriptableObject.CreateInstance(type);
                asset.name = assetName;
                assets[path] = asset;
                FillFields(asset, json, null, path);
                return asset;
            }
        }

        private sealed class PrefabReader
        {
            private readonly string path;
            private readonly List<(object, JsonElement)> pending = new List<(object, JsonElement)>();

            internal PrefabReader(string path)
            {
                this.path = path;
            }

            internal GameObject Root { get; private set; }

            internal GameObject Build(JsonElement json, Transform parent, string defaultName)
            {
                string objectName = json.TryGetProperty("name", out JsonElement nameJson) ? nameJson.GetString() : defaultName;
                var gameObject = new GameObject(objectName, parent == null);
                if (parent == null)
                {
                    Root = gameObject;
                }
                else
                {
                    gameObject.transform.SetParent(parent, false);
                }
                var claimed = new HashSet<Component>();
                if (json.TryGetProperty("components", out JsonElement components))
                {
                    foreach (JsonElement componentJson in components.EnumerateArray())
                    {
                        Type type = ResolveType(componentJson, typeof(Component), path);
                        Component component = gameObject.components.FirstOrDefault(c => c.GetType() == type && !claimed.Contains(c));
                        if (component == null)
                        {
                            component = typeof(Transform).IsAssignableFrom(type) ? gameObject.AddComponentRaw(type) : gameObject.AddComponent(type);
                        }
                        claimed.Add(component);
                        pending.Add((component, componentJson));
                    }
                }
                Transform transform = gameObject.transform;
                if (json.TryGetProperty("euler", out JsonElement euler))
                {
                    transform.localRotation = Quaternion.Euler((Vector3)ReadValue(euler, typeof(Vector3), null, path));
                }
                if (json.TryGetProperty("children", out JsonElement children))
                {
                    foreach (JsonElement childJson in children.EnumerateArray())
                    {
                        Build(childJson, transform, "GameObject");
                    }
                }
                return gameObject;
            }

            internal void FillAll()
            {
                foreach ((object target, JsonElement json) in pending)
                {
                    FillFields(target, json, this, path);
                }
            }

            // {"$ref": "Child/GrandChild"} ("" = the root).
            internal Object Resolve(JsonElement json, Type fieldType)
            {
                Transform current = Root.transform;
                string reference = json.GetProperty("$ref").GetString() ?? string.Empty;
                foreach (string part in reference.Split('/', StringSplitOptions.RemoveEmptyEntries))
                {
                    current = current.children.FirstOrDefault(c => c.name == part);
                    if (current == null)
                    {
                        throw new InvalidDataException(path + ": no object '" + reference + "' in the prefab.");
                    }
                }
                if (fieldType == typeof(GameObject))
                {
                    return current.gameObject;
                }
                Component found = current.gameObject.GetComponent(fieldType);
                if (found == null)
                {
                    throw new InvalidDataException(path + ": object '" + reference + "' has no " + fieldType.Name + ".");
                }
                return found;
            }
        }

        private static void FillFields(object target, JsonElement json, PrefabReader prefab, string path)
        {
            Type type = target.GetType();
            FieldInfo[] fields = Serialization.SerializedFields(type);
            foreach (JsonProperty property in json.EnumerateObject())
            {
                if (property.Name.StartsWith("$"))
                {
                    continue;
                }
                FieldInfo field = fields.FirstOrDefault(f => f.Name == property.Name);
                if (field != null)
                {
                    field.SetValue(target, ReadValue(property.Value, field.FieldType, prefab, path));
                    continue;
                }
                // Unity's serializer only restores fields; here a public writable property with
                // the JSON name is set as well, so its setter runs.
                PropertyInfo setter = type.GetProperty(property.Name, BindingFlags.Instance | BindingFlags.Public);
                if (setter != null && setter.CanWrite)
                {
                    setter.SetValue(target, ReadValue(property.Value, setter.PropertyType, prefab, path));
                    continue;
                }
                // A JSON name that matches no field or property throws here, whereas Unity drops
                // serialized data that no field takes.
                throw new InvalidDataException(path + ": " + type.FullName + " has no serialized field '" + property.Name + "'.");
            }
        }

        private static object ReadValue(JsonElement json, Type type, PrefabReader prefab, string path)
        {
            if (type == typeof(string))
            {
                return json.GetString();
            }
            if (type == typeof(bool))
            {
                return json.GetBoolean();
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, json.GetString());
            }
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(json.GetDouble(), type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return ReadReference(json, type, prefab, path);
            }
            if (type.IsArray)
            {
                object[] items = json.EnumerateArray().Select(item => ReadValue(item, type.GetElementType(), prefab, path)).ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            if (Serialization.IsList(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in json.EnumerateArray())
                {
                    list.Add(ReadValue(item, type.GetGenericArguments()[0], prefab, path));
                }
                return list;
            }
            object value = Serialization.CreateInstance(type);
            if (type == typeof(Color))
            {
                value = new Color(0f, 0f, 0f, 1f);
            }
            if (type.IsValueType && Serialization.IsBuiltIn(type))
            {
                foreach (JsonProperty property in json.EnumerateObject())
                {
                    FieldInfo field = type.GetField(property.Name, BindingFlags.Instance | BindingFlags.Public);
                    if (field == null)
                    {
                        throw new InvalidDataException(path + ": " + type.Name + " has no field '" + property.Name + "'.");
                    }
                    field.SetValue(value, ReadValue(property.Value, field.FieldType, prefab, path));
                }
                return value;
            }
            FillFields(value, json, prefab, path);
            return value;
        }

        private static Object ReadReference(JsonElement json, Type type, PrefabReader prefab, string path)
        {
            if (json.TryGetProperty("$ref", out JsonElement _))
            {
                if (prefab == null)
                {
                    throw new InvalidDataException(path + ": a $ref is only meaningful inside a prefab.");
                }
                return prefab.Resolve(json, type);
            }
            // An object field can hold only an object of the same prefab or an inline
            // ScriptableObject, made new for each field; Unity can point such a field at any asset
            // and shares one instance between all references to it.
            Type concrete = ResolveType(json, type, path);
            if (!typeof(ScriptableObject).IsAssignableFrom(concrete))
            {
                throw new InvalidDataException(path + ": a " + type.Name + " field needs a $ref.");
            }
            ScriptableObject inline = ScriptableObject.CreateInstance(concrete);
            FillFields(inline, json, prefab, path);
            return inline;
        }

        // The "$type" of a JSON object (full name, or a unique short name), else the declared type when it is concrete.
        private static Type ResolveType(JsonElement json, Type declared, string path)
        {
            if (!json.TryGetProperty("$type", out JsonElement typeJson))
            {
                if (declared.IsAbstract || declared == typeof(ScriptableObject) || declared == typeof(Component))
                {
                    throw new InvalidDataException(path + ": a \"$type\" is needed for a " + declared.Name + ".");
                }
                return declared;
            }
            string typeName = typeJson.GetString();
            Type type = FindType(typeName, false) ?? FindType(typeName, true);
            if (type == null || !declared.IsAssignableFrom(type))
            {
                throw new InvalidDataException(path + ": no " + declared.Name + " type '" + typeName + "'.");
            }
            return type;
        }

        private static Type FindType(string typeName, bool rescan)
        {
            if (typesByName == null || rescan)
            {
                typesByName = new Dictionary<string, Type>();
                var ambiguous = new HashSet<string>();
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException exception)
                    {
                        types = exception.Types.Where(t => t != null).ToArray();
                    }
                    foreach (Type type in types.Where(t => typeof(Object).IsAssignableFrom(t)))
                    {
                        typesByName[type.FullName] = type;
                        if (!ambiguous.Contains(type.Name))
                        {
                            if (typesByName.ContainsKey(type.Name) && typesByName[type.Name] != type)
                            {
                                ambiguous.Add(type.Name);
                                typesByName.Remove(type.Name);
                            }
                            else
                            {
                                typesByName[type.Name] = type;
                            }
                        }
                    }
                }
            }
            return typesByName.TryGetValue(typeName, out Type found) ? found : null;
        }
    }
}

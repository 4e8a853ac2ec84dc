/* Stand-in for Unity's prefab assets: reads the plain prefab form that Resources keeps as <path>.prefab, a
   JSON object tree: { "name", "active" (default true), "layer" (a name or number), "tag", "components":
   [ { "type": "ClassName", "fields": { ... } } ], "children": [ ... ] }. A "Transform" entry sets the
   object's own transform. A field value is a number, string, boolean or list (a list of numbers fills a
   struct such as Vector3 or Color field by field), or an object that fills a class such as an EventDelegate
   by its fields; "@Path/From/Root" ("@" alone is the root) is an object
   of the same prefab and gives its GameObject, Transform or component of the field's type. The result is
   an asset: not live, never awoken, not found by GameObject.Find. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Prefab
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        public static GameObject Read(string json)
        {
            List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                GameObject root = Build(doc.RootElement, null, fields);
                foreach (KeyValuePair<Component, JsonElement> pair in fields)
                {
                    foreach (JsonProperty field in pair.Value.EnumerateObject())
                    {
                        Set(pair.Key, field.Name, field.Value, root);
                    }
                }
                return root;
            }
        }

        private static GameObject Build(JsonElement node, Transform parent, List<KeyValuePair<Component, JsonElement>> fields)
        {
            GameObject go = new GameObject(node.GetProperty("name").GetString());
            Engine._objects.Remove(go);
            go.transform.Link(parent);
            JsonElement value;
            if (node.TryGetProperty("active", out value))
            {
                go._activeSelf = value.GetBoolean();
            }
            if (node.TryGetProperty("layer", out value))
            {
                go.layer = value.ValueKind == JsonValueKind.Number ? value.GetInt32() : LayerMask.NameToLayer(value.GetString());
            }
            if (node.TryGetProperty("tag", out value))
            {
                go.tag = value.GetString();
            }
            if (node.TryGetProperty("components", out value))
            {
                foreach (JsonElement entry in value.EnumerateArray())
                {
                    Type type = FindType(entry.GetProperty("type").GetString());
                    Component c = go.transform;
                    if (type != typeof(Transform))
                    {
                        c = (Component)Activator.CreateInstance(type, true);
                        go.Attach(c);
                        Object.FillEmptyLists(c);
                    }
                    if (entry.TryGetProperty("fields", out JsonElement f))
                    {
                        fields.Add(new KeyValuePair<Component, JsonElement>(c, f));
                    }
                }
            }
            if (node.TryGetProperty("children", out value))
            {
                foreach (JsonElement child in value.EnumerateArray())
                {
                    Build(child, go.transform, fields);
                }
            }
            return go;
        }

        private static Type FindType(string name)
        {
            Type found;
            if (_types.TryGetValue(name, out found))
            {
                return found;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = Array.FindAll(e.Types, t => t != null);
                }
                foreach (Type t in types)
                {
                    if ((t.FullName == name || t.Name == name && found == null) && typeof(Component).IsAssignableFrom(t))
                    {
                        found = t;
                    }
                }
            }
            if (found == null)
            {
                throw new ArgumentException("Prefab: no component type " + name);
            }
            _types[name] = found;
            return found;
        }

        private static void Set(object target, string name, JsonElement value, GameObject root)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                // Any field of this name is set, private or readonly, serialized or not, and
                // failing that any writable property; Unity's prefab data restores only a script's
                // serialized fields.
                FieldInfo f = t.GetField(name, Members);
                if (f != null)
                {
                    f.SetValue(target, Convert(value, f.FieldType, root));
                    return;
                }
                PropertyInfo p = t.GetProperty(name, Members);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, Convert(value, p.PropertyType, root));
                    return;
                }
            }
            throw new ArgumentException("Prefab: " + target.GetType().Name + " has no field " + name);
        }

        private static object Convert(JsonElement v, Type type, GameObject root)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                string path = v.GetString();
                Transform node = path == "@" ? root.transform : root.transform.Find(path.Substring(1));
                if (!path.StartsWith("@") || ReferenceEquals(node, null))
                {
                    throw new ArgumentException("Prefab: no object " + path + " in " + root.name);
                }
                // The first component of the field's type on the named object is taken; a Unity
                // prefab reference names one exact component, even where an object holds two of
                // that type.
                return type == typeof(GameObject) ? node.gameObject : (object)node.GetComponent(type);
            }
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (JsonElement e in v.EnumerateArray())
                {
                    list.Add(Convert(e, element, root));
                }
                if (!type.IsArray)
                {
                    return list;
                }
                Array array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                object value = Activator.CreateInstance(type, true);
                foreach (JsonProperty field in v.EnumerateObject())
                {
                    Set(value, field.Name, field.Value, root);
                }
                return value;
            }
            if (type.IsEnum)
            {
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
            }
            if (type == typeof(string))
            {
                return v.GetString();
            }
            if (type == typeof(bool))
            {
                return v.GetBoolean();
            }
            if (type.IsPrimitive)
            {
                return System.Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
            }
            if (type.IsValueType && v.ValueKind == JsonValueKind.Array)
            {
                object value = Activator.CreateInstance(type);
                FieldInfo[] parts = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
                int i = 0;
                foreach (JsonElement e in v.EnumerateArray())
                {
                    parts[i].SetValue(value, Convert(e, parts[i].FieldType, root));
                    i++;
                }
                return value;
            }
            throw new ArgumentException("Prefab: cannot read " + v + " as " + type.Name);
        }
    }
}

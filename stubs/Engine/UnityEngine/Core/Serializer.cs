// Stand-in for the engine's serializer (engine core): the defaults it gives new scripts and assets,
// the copy Instantiate makes (references inside the copy point at the copy), and the JSON asset
// reader Resources uses (fields by name, asset references as Resources paths).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Serializer
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!f.IsInitOnly && !f.IsLiteral) yield return f;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition) return false;
            return t.IsSerializable || (t.Namespace ?? "").StartsWith("UnityEngine");
        }

        // New scripts and assets get empty strings, lists, arrays and serializable objects where the
        // engine's serializer would have made them.
        internal static void ApplyDefaults(object target, int depth = 0)
        {
            // Filling stops after eight levels of nesting (depth 0 through 7), while Unity's
            // serializer allows ten.
            if (depth > 7) return;
            foreach (FieldInfo f in AllFields(target.GetType()))
            {
                if (!IsSerialized(f) || f.GetValue(target) != null || f.FieldType.IsValueType) continue;
                object value = Empty(f.FieldType);
                if (value == null) continue;
                if (!(value is string) && !(value is IEnumerable)) ApplyDefaults(value, depth + 1);
                f.SetValue(target, value);
            }
        }

        static object Empty(Type t)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (typeof(Object).IsAssignableFrom(t) || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            return Activator.CreateInstance(t, true);
        }

        // Copies the fields a copy carries: every serialized field of a script, all the state of an
        // engine component, with references into the copied hierarchy remapped.
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            bool engineType = src.GetType().Assembly == typeof(Object).Assembly;
            foreach (FieldInfo f in AllFields(src.GetType()))
            {
                if (f.DeclaringType == typeof(Transform) && (f.Name == "m_parent" || f.Name == "m_children")) continue;
                if (f.DeclaringType == typeof(MonoBehaviour)) continue;
                if (!engineType && !IsSerialized(f)) continue;
                f.SetValue(dst, CloneValue(f.GetValue(src), map));
            }
        }

        internal static object CloneValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map != null && map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) list.Add(CloneValue(item, map));
                return list;
            }
            // A Dictionary field counts as serialized here because its type is marked
            // serializable, so Instantiate copies its entries. Unity's serializer does not
            // serialize dictionaries, so Unity's copies do not carry them over.
            if (v is IDictionary d)
            {
                var dict = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in d) dict[e.Key] = CloneValue(e.Value, map);
                return dict;
            }
            if (typeof(Delegate).IsAssignableFrom(t) || !(t.IsSerializable || t.IsValueType)) return v;
            object clone = t.IsValueType ? v : Activator.CreateInstance(t, true);
            foreach (FieldInfo f in AllFields(t)) f.SetValue(clone, CloneValue(f.GetValue(v), map));
            return clone;
        }

        // Fills an object's fields from a JSON object, by field name.
        internal static void ReadInto(object target, JsonElement json)
        {
            var fields = AllFields(target.GetType()).ToList();
            foreach (JsonProperty p in json.EnumerateObject())
            {
                FieldInfo f = fields.FirstOrDefault(x => x.Name == p.Name);
                if (f == null) { if (p.Name != "$type") Debug.LogWarning("Unknown field " + p.Name + " in " + target.GetType().Name); continue; }
                f.SetValue(target, FromJson(p.Value, f.FieldType));
            }
        }

        internal static object FromJson(JsonElement v, Type t)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsPrimitive) return Convert.ChangeType(v.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(v.GetString(), t);
            if (t.IsArray)
            {
                var items = v.EnumerateArray().Select(e => FromJson(e, t.GetElementType())).ToArray();
                Array a = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement e in v.EnumerateArray()) list.Add(FromJson(e, t.GetGenericArguments()[0]));
                return list;
            }
            object obj = Activator.CreateInstance(t, true);
            ApplyDefaults(obj);
            ReadInto(obj, v);
            return obj;
        }
    }

    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (!(original is GameObject) && !(original is Component))
            {
                Object copy = original.ShallowCopy();
                Serializer.CopyFields(original, copy, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = null;
            EngineHost.Build(() =>
            {
                clone = Copy(source, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (!(pair.Key is GameObject))
                    {
                        Serializer.CopyFields(pair.Key, pair.Value, map);
                        if (pair.Key is Behaviour b) ((Behaviour)pair.Value).m_enabled = b.m_enabled;
                    }
                Transform t = clone.transform;
                if (parent != null) t.SetParent(parent, worldPositionStays);
                if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            });
            return map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.m_activeSelf = src.m_activeSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.m_components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_gameObject = go;
                go.m_components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.m_children)
            {
                GameObject cc = Copy(child.gameObject, map);
                cc.transform.m_parent = go.transform;
                go.transform.m_children.Add(cc.transform);
            }
            return go;
        }
    }
}

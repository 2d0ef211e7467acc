// Stand-in for Unity's UnityEngine.Material, Shader and MaterialPropertyBlock (engine rendering):
// materials and property blocks are tables of named shader properties; shaders are named handles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        static Dictionary<string, int> s_ids = new Dictionary<string, int>();

        Shader() { }

        // Every shader name resolves: the stand-in has no shader files to miss.
        public static Shader Find(string name)
        {
            if (name == null) return null;
            if (!s_shaders.TryGetValue(name, out Shader s) || !s) s_shaders[name] = s = new Shader { name = name };
            return s;
        }

        // Ids stay fixed for the whole run, as scripts keep them in static fields.
        public static int PropertyToID(string name)
        {
            lock (s_ids)
            {
                if (!s_ids.TryGetValue(name, out int id)) s_ids[name] = id = s_ids.Count + 1;
                return id;
            }
        }
    }

    // Named float (ints too), vector (colours too) and texture values, as the engine stores them.
    [Serializable]
    internal sealed class PropertyTable
    {
        internal Dictionary<int, float> floats = new Dictionary<int, float>();
        internal Dictionary<int, Vector4> vectors = new Dictionary<int, Vector4>();
        internal Dictionary<int, Texture> textures = new Dictionary<int, Texture>();

        internal float GetFloat(int id) { return floats.TryGetValue(id, out float v) ? v : 0f; }
        internal Vector4 GetVector(int id) { return vectors.TryGetValue(id, out Vector4 v) ? v : Vector4.zero; }
        internal Texture GetTexture(int id) { return textures.TryGetValue(id, out Texture t) ? t : null; }
        internal bool Has(int id) { return floats.ContainsKey(id) || vectors.ContainsKey(id) || textures.ContainsKey(id); }
        internal bool IsEmpty { get { return floats.Count == 0 && vectors.Count == 0 && textures.Count == 0; } }
        internal void Clear() { floats.Clear(); vectors.Clear(); textures.Clear(); }
        internal void CopyFrom(PropertyTable other)
        {
            foreach (var p in other.floats) floats[p.Key] = p.Value;
            foreach (var p in other.vectors) vectors[p.Key] = p.Value;
            foreach (var p in other.textures) textures[p.Key] = p.Value;
        }
    }

    public class Material : Object
    {
        internal PropertyTable m_props = new PropertyTable();
        internal Renderer m_instanceOwner;   // the renderer whose .material made this copy

        Material() : this(Shader.Find("Standard")) { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_props.CopyFrom(source.m_props);
        }

        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public bool HasProperty(string name) { return m_props.Has(Shader.PropertyToID(name)); }
        public bool HasProperty(int nameID) { return m_props.Has(nameID); }

        public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
        public void SetFloat(int nameID, float value) { m_props.floats[nameID] = value; }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
        public float GetFloat(int nameID) { return m_props.GetFloat(nameID); }

        public void SetInt(string name, int value) { SetFloat(name, value); }
        public void SetInt(int nameID, int value) { SetFloat(nameID, value); }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public int GetInt(int nameID) { return (int)GetFloat(nameID); }

        public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
        public void SetColor(int nameID, Color value) { m_props.vectors[nameID] = value; }
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
        public Color GetColor(int nameID) { return m_props.GetVector(nameID); }

        public void SetVector(string name, Vector4 value) { SetVector(Shader.PropertyToID(name), value); }
        public void SetVector(int nameID, Vector4 value) { m_props.vectors[nameID] = value; }
        public Vector4 GetVector(string name) { return GetVector(Shader.PropertyToID(name)); }
        public Vector4 GetVector(int nameID) { return m_props.GetVector(nameID); }

        public void SetTexture(string name, Texture value) { SetTexture(Shader.PropertyToID(name), value); }
        public void SetTexture(int nameID, Texture value) { m_props.textures[nameID] = value; }
        public Texture GetTexture(string name) { return GetTexture(Shader.PropertyToID(name)); }
        public Texture GetTexture(int nameID) { return m_props.GetTexture(nameID); }
    }

    public sealed class MaterialPropertyBlock
    {
        internal PropertyTable m_props = new PropertyTable();

        public bool isEmpty { get { return m_props.IsEmpty; } }
        public void Clear() { m_props.Clear(); }

        public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
        public void SetFloat(int nameID, float value) { m_props.floats[nameID] = value; }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
        public float GetFloat(int nameID) { return m_props.GetFloat(nameID); }

        public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
        public void SetColor(int nameID, Color value) { m_props.vectors[nameID] = value; }
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
        public Color GetColor(int nameID) { return m_props.GetVector(nameID); }

        public void SetVector(string name, Vector4 value) { SetVector(Shader.PropertyToID(name), value); }
        public void SetVector(int nameID, Vector4 value) { m_props.vectors[nameID] = value; }
        public Vector4 GetVector(string name) { return GetVector(Shader.PropertyToID(name)); }
        public Vector4 GetVector(int nameID) { return m_props.GetVector(nameID); }

        public void SetTexture(string name, Texture value) { SetTexture(Shader.PropertyToID(name), value); }
        public void SetTexture(int nameID, Texture value) { m_props.textures[nameID] = value; }
        public Texture GetTexture(string name) { return GetTexture(Shader.PropertyToID(name)); }
        public Texture GetTexture(int nameID) { return m_props.GetTexture(nameID); }
    }
}

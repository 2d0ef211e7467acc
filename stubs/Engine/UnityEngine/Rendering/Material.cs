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
            // Unlike Unity, whose Shader.Find returns null for a name that has no shader, any
            // non-null name here yields a shader, cached per name.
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

        internal static string PropertyName(int id)
        {
            lock (s_ids)
                foreach (var p in s_ids) if (p.Value == id) return p.Key;
            return null;
        }
    }

    // Named float, colour and texture values, as the engine stores them.
    [Serializable]
    internal sealed class PropertyTable
    {
        internal Dictionary<int, float> floats = new Dictionary<int, float>();
        internal Dictionary<int, Vector4> vectors = new Dictionary<int, Vector4>();
        internal Dictionary<int, Texture> textures = new Dictionary<int, Texture>();

        internal void SetFloat(string name, float value) { floats[Shader.PropertyToID(name)] = value; }
        internal float GetFloat(string name) { return floats.TryGetValue(Shader.PropertyToID(name), out float v) ? v : 0f; }
        internal void SetColor(string name, Color value) { vectors[Shader.PropertyToID(name)] = value; }
        internal Color GetColor(string name) { return vectors.TryGetValue(Shader.PropertyToID(name), out Vector4 v) ? v : Vector4.zero; }
        internal void SetTexture(string name, Texture value) { textures[Shader.PropertyToID(name)] = value; }
        internal Texture GetTexture(string name) { return textures.TryGetValue(Shader.PropertyToID(name), out Texture t) ? t : null; }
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

        public void SetFloat(string name, float value) { m_props.SetFloat(name, value); }
        public void SetFloat(int nameID, float value) { m_props.floats[nameID] = value; }
        public float GetFloat(string name) { return m_props.GetFloat(name); }
        public void SetColor(string name, Color value) { m_props.SetColor(name, value); }
        public Color GetColor(string name) { return m_props.GetColor(name); }
        public void SetTexture(string name, Texture value) { m_props.SetTexture(name, value); }
        public Texture GetTexture(string name) { return m_props.GetTexture(name); }
    }

    public sealed class MaterialPropertyBlock
    {
        internal PropertyTable m_props = new PropertyTable();

        public void SetFloat(string name, float value) { m_props.SetFloat(name, value); }
        public float GetFloat(string name) { return m_props.GetFloat(name); }
        public void SetColor(string name, Color value) { m_props.SetColor(name, value); }
        public Color GetColor(string name) { return m_props.GetColor(name); }
        public void SetTexture(string name, Texture value) { m_props.SetTexture(name, value); }
        public Texture GetTexture(string name) { return m_props.GetTexture(name); }
    }
}

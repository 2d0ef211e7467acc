// Stand-in for Unity's Resources, TextAsset and SceneManager (engine core). Assets are read from the
// game's Resources folder copied beside the program: text as TextAssets (.csv, .txt), everything else
// from .json files holding serialized fields by name. Missing art gets a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_text;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_text = text; }
        public string text { get { return m_text; } }
        /// <summary>
        /// These bytes are the UTF-8 encoding of the text, unlike Unity, where a TextAsset's bytes
        /// are the asset file's raw contents.
        /// </summary>
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(m_text); } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
        static readonly string[] s_artTypes = { "Sprite", "Texture", "Texture2D", "AudioClip", "Material", "Mesh", "Shader" };
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string key = type == typeof(TextAsset) ? "text:" + path : path;
            if (s_loaded.TryGetValue(key, out Object cached)) return type.IsInstanceOfType(cached) ? cached : null;
            string file = Path.Combine(Root, path);
            Object asset = null;
            // Only .csv and .txt files become TextAssets in this stub, and a .json file is read as
            // serialized fields; Unity also loads .json, .xml, .bytes and similar files as
            // TextAssets.
            string textFile = new[] { ".csv", ".txt" }.Select(e => file + e).FirstOrDefault(File.Exists);
            if (textFile != null && type.IsAssignableFrom(typeof(TextAsset)))
                asset = new TextAsset(File.ReadAllText(textFile));
            else if (File.Exists(file + ".json"))
                return LoadJson(key, path, file + ".json", type);
            else if (s_artTypes.Contains(type.Name))
                asset = (Object)Activator.CreateInstance(type, true);
            // A missing asset gives null here, as in Unity, except for the types named in
            // s_artTypes: for those the stub creates and caches a blank instance, where Unity
            // returns null.
            if (asset == null) return null;
            asset.name = Path.GetFileName(path);
            s_loaded[key] = asset;
            return asset;
        }

        static Object LoadJson(string key, string path, string file, Type type)
        {
            JsonElement json = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
            Type actual = type;
            if (json.TryGetProperty("$type", out JsonElement typeName))
                actual = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName.GetString())).FirstOrDefault(t => t != null) ?? type;
            if (!type.IsAssignableFrom(actual) || actual.IsAbstract) return null;
            var asset = (Object)Activator.CreateInstance(actual, true);
            asset.name = Path.GetFileName(path);
            s_loaded[key] = asset;
            Serializer.ApplyDefaults(asset);
            Serializer.ReadInto(asset, json);
            (asset as ScriptableObject)?.Wake();
            return asset;
        }

        // The Resources path an asset was loaded from, or null (used by the save stand-ins).
        public static string PathOf(Object asset)
        {
            foreach (var pair in s_loaded)
                if (ReferenceEquals(pair.Value, asset)) return pair.Key.StartsWith("text:") ? pair.Key.Substring(5) : pair.Key;
            return null;
        }

        internal static void UnloadAll() { s_loaded.Clear(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestLoad(sceneBuildIndex); }
        public static void LoadScene(string sceneName)
        {
            for (int i = 0; i < EngineHost.Scenes.Count; i++)
                if (EngineHost.Scenes[i].Key == sceneName) { EngineHost.RequestLoad(i); return; }
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
        }
        public static Scene GetActiveScene()
        {
            int i = EngineHost.s_activeScene;
            return new Scene { buildIndex = i, name = i >= 0 && i < EngineHost.Scenes.Count ? EngineHost.Scenes[i].Key : "" };
        }
    }
}

// Stand-in for Unity's Time, Debug, Application and ScriptableObject (engine core).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void ResetClock()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
            frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
        }
    }

    public static class Debug
    {
        public static int ErrorCount;
        public static TextWriter Output = Console.Out;

        static void Write(string kind, object message) { Output.WriteLine(kind + message); }
        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message) { ErrorCount++; Output.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { LogError(exception); }
        /// <summary>
        /// Both DrawLine overloads draw nothing here, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }

    public class UnityException : Exception { public UnityException(string message) : base(message) { } }

    public static class Application
    {
        static string s_persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game");
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(s_persistentDataPath); return s_persistentDataPath; }
            // Unity's persistentDataPath is read-only. This stub adds a setter, and its getter
            // creates the folder each time the path is read.
            set { s_persistentDataPath = value; }
        }
        /// <summary>
        /// Always false here, while Unity gives true when running inside the Editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        /// <summary>
        /// Fixed to LinuxPlayer here, while Unity reports the platform the game is actually running
        /// on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static void Quit() { EngineHost.QuitRequested = true; }
        /// <summary>
        /// Only prints the URL, while Unity opens it with the system's default handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Serializer.ApplyDefaults(so);
            so.Wake();
            return so;
        }
        internal void Wake()
        {
            foreach (string message in new[] { "Awake", "OnEnable" })
            {
                var m = GetType().GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(this, null); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }
    }
}

namespace UnityEngine
{
    // Engine value types that only Easy Save 2's type table names.
    public struct BoneWeight { public int boneIndex0; public float weight0; }
    public class Gradient { public GradientColorKey[] colorKeys = new GradientColorKey[0]; public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0]; }
    public struct GradientAlphaKey { public float alpha, time; }
    public struct GradientColorKey { public Color color; public float time; }
}

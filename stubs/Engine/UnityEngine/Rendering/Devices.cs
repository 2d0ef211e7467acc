// Stand-in for Unity's UnityEngine.Screen, Resolution, Cursor and Gizmos (engine devices): a
// 1920x1080 display, the system cursor's visibility and lock, and editor gizmos (drawn nowhere).
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        const int DisplayWidth = 1920, DisplayHeight = 1080;
        static Screen() { EngineHost.ResetAll += Reset; }
        static void Reset() { width = DisplayWidth; height = DisplayHeight; fullScreen = true; }

        public static int width { get; private set; } = DisplayWidth;
        public static int height { get; private set; } = DisplayHeight;
        public static bool fullScreen { get; set; } = true;
        public static Resolution currentResolution { get { return new Resolution { width = DisplayWidth, height = DisplayHeight }; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }

    public static class Cursor
    {
        static Cursor() { EngineHost.ResetAll += () => { visible = true; lockState = CursorLockMode.None; }; }

        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}

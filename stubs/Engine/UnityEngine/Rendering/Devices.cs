// Stand-in for Unity's UnityEngine.Screen, Resolution, Cursor and Gizmos (engine devices): a
// 1920x1080 display, the system cursor's visibility and lock, and editor gizmos (drawn nowhere).
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    // A change of window mode or size takes effect at the end of the frame, as on the desktop player.
    public static class Screen
    {
        const int DisplayWidth = 1920, DisplayHeight = 1080;
        static int s_width = DisplayWidth, s_height = DisplayHeight;
        static bool s_fullScreen = true, s_appliedFullScreen = true;
        static Screen() { EngineHost.ResetAll += Reset; EngineHost.FrameEnded += Apply; }
        static void Reset() { width = s_width = DisplayWidth; height = s_height = DisplayHeight; s_appliedFullScreen = s_fullScreen = true; }
        static void Apply() { width = s_width; height = s_height; s_appliedFullScreen = s_fullScreen; }

        public static int width { get; private set; } = DisplayWidth;
        public static int height { get; private set; } = DisplayHeight;
        public static bool fullScreen { get { return s_appliedFullScreen; } set { s_fullScreen = value; } }
        public static Resolution currentResolution { get { return new Resolution { width = DisplayWidth, height = DisplayHeight }; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_width = width;
            s_height = height;
            s_fullScreen = fullscreen;
        }
    }

    public enum CursorLockMode { None = 0, Locked = 1 }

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
    }
}

// Stand-in for Unity's UnityEngine.Input (and the KeyCode values src uses): buttons, axes, keys and the
// mouse position, read from the host's feed (Rewired.InputFeed). A locked cursor sits at the screen's centre.
using Rewired;

namespace UnityEngine
{
    public enum KeyCode { UpArrow, DownArrow }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName) => InputFeed.Read(InputFeed.Buttons, buttonName)?.down ?? false;
        public static float GetAxis(string axisName) => InputFeed.Read(InputFeed.Axes, axisName)?.value ?? 0f;
        public static bool GetKey(KeyCode key) => (InputFeed.Read(InputFeed.Keys, key.ToString())?.value ?? 0f) != 0f;

        public static Vector3 mousePosition =>
            Cursor.lockState == CursorLockMode.Locked
                ? new Vector3(Screen.width / 2f, Screen.height / 2f, 0f)
                : InputFeed.mousePosition;
    }
}

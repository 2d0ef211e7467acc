/*
 * Unlocks and shows the system mouse cursor once, when the object starts.
 */
using UnityEngine;

public class ShowCursor : MonoBehaviour
{
    void Start()
    {
        // Unlock and Show Cursor
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
}

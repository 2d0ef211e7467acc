/*
 * Each frame, turns Rewired UI mouse input off while a controller is in use, and meanwhile moves
 * the system cursor to a far-off position through user32 SetCursorPos.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using Rewired.Integration.UnityUI;

public class MouseInputSetter : MonoBehaviour
{
    public RewiredStandaloneInputModule module;

    [DllImport("user32.dll", EntryPoint = "SetCursorPos")]
    private static extern bool SetCursorPos(int X, int Y);

    void Start()
    {
        
    }

    void Update()
    {
        if(module)
        {
            module.allowMouseInput = !GameSettings.Instance.usingController;

            if(GameSettings.Instance.usingController) 
            {
                int x = 100000;
                int y = 100000;

                SetCursorPos(x, y);
            }
        }
    }
}

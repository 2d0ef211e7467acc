/*
 * Records the starting window size, keeps its object active only on the Windows, macOS, Linux and
 * WebGL players, and toggles fullscreen when its button is pressed. In the editor the button makes
 * itself non-interactable and shows its child objects instead of changing the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class GE_ToggleFullScreenUI : MonoBehaviour
{
    /// <summary>
    /// Width and height at Start; the toggle uses them to go back to windowed mode.
    /// </summary>
    private int m_DefWidth;
    private int m_DefHeight;

    // Use this for initialization
    private void Start()
    {
        m_DefWidth = Screen.width;
        m_DefHeight = Screen.height;
        
        // In the editor the object keeps whatever active state the scene gives it.
        if (!Application.isEditor) {
            if (Application.platform == RuntimePlatform.WindowsPlayer ||
                Application.platform == RuntimePlatform.OSXPlayer ||
                Application.platform == RuntimePlatform.LinuxPlayer ||
                Application.platform == RuntimePlatform.WebGLPlayer)
                gameObject.SetActive (true);
            else
                gameObject.SetActive (false);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void OnButton_ToggleFullScreen ()
    {
        if (Application.isEditor) {
            if (gameObject.activeSelf) {
                gameObject.GetComponent<Button> ().interactable = false;
                foreach (Transform child in transform)
                    child.gameObject.SetActive (true);
            }
            return;
        }
            
        // After flipping the flag the code reads it back: if it reads false, the monitor's current
        // resolution is requested in fullscreen, otherwise the saved starting size is requested in
        // a window.
        Screen.fullScreen = !Screen.fullScreen;
        if (Screen.fullScreen == false)
            Screen.SetResolution (Screen.currentResolution.width,  Screen.currentResolution.height, true);
        else
            Screen.SetResolution (m_DefWidth, m_DefHeight, false);
    }
}

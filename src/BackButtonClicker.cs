/*
 * Fires this object's Button click whenever the "Back UI" input is pressed and a Button exists.
 */
using UnityEngine;
using UnityEngine.UI;
public class BackButtonClicker : MonoBehaviour
{
    void Update()
    {
        var button = GetComponent<Button>();
        if (GlobalInputs.Player.GetButtonDown("Back UI") && button)
        {
            button.onClick.Invoke();
        }
    }
}

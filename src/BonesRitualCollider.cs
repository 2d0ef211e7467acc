/*
 * Checks the player's pitch and yaw while they stand in the trigger in the stFps input state. When
 * the player is looking at the spot, it shows a ritual cursor hint, and the Interaction button
 * switches to the stRitual state. Activate turns the light, collider and godrays on or off
 * together.
 */
using UnityEngine;

public class BonesRitualCollider : MonoBehaviour {

    [SerializeField]
    Light m_light;

    [SerializeField]
    GameObject m_godrays;

    [SerializeField]
    private Transform m_skyPlane;

    [SerializeField]
    bool m_lookingBonesRitual;

    BoxCollider m_collider;

    private void Awake()
    {
        m_collider = GetComponent<BoxCollider>();
    }

    public void Activate(bool yes)
    {
        m_light.enabled = yes;
        m_collider.enabled = yes;
        m_godrays.SetActive(yes);
    }

    void OnTriggerStay (Collider other) 
    {
        // Looking requires a camera pitch strictly between 22 and 65 degrees (a downward tilt) and
        // a controller yaw strictly between 175 and 245 degrees.
        m_lookingBonesRitual = GameManager.Instance.FPSCamera.transform.localEulerAngles.x < 65
            && GameManager.Instance.FPSCamera.transform.localEulerAngles.x > 22
            && GameManager.Instance.firstPersonController.transform.eulerAngles.y > 175
            && GameManager.Instance.firstPersonController.transform.eulerAngles.y < 245;

        // The look is cancelled while StarsManager reports a combo equipped.
        m_lookingBonesRitual = m_lookingBonesRitual && !StarsManager.Instance.isComboEquiped;

        // The look test runs for any collider staying in the trigger, but only a Player-tagged
        // collider in the stFps state acts on it.
        if (other.tag == "Player" &&  GameManager.Instance.inputFsm.CurrentState() == GameManager.Instance.stFps)
        {
            if (m_lookingBonesRitual)
            {
                if (GlobalInputs.Player.GetButtonDown("Interaction"))
                {
                    GameManager.Instance.OnZoomInput(GameManager.Instance.stRitual);
                    // Clears the tutorial message once the ritual is entered.
                    TutorialManager.Instance.ShowTutorialMessage(false, "");
                }

                GrottoFunctions.MouseCursor.Instance.AddOverlap(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.RITUAL);
            }
            else
            {
                // The overlap is removed on every frame the player is not looking, so the hint
                // disappears as soon as the gaze leaves the window.
                GrottoFunctions.MouseCursor.Instance.RemoveOverlap(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.RITUAL);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving the trigger clears the hint even if the player was still looking.
        GrottoFunctions.MouseCursor.Instance.RemoveOverlap(GrottoFunctions.MouseCursor.MOUSE_OVERLAPS.RITUAL);
    }
}

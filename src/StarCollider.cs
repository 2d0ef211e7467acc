/*
 * Trigger volume that lets the player enter the star view. While the player stays inside in
 * first-person state and star looking is allowed, it checks the view angles; inside the window it
 * lights the stars, shows the sky cursor and switches to the star state on Interaction. Entering
 * and leaving drive tutorial messages, and leaving always turns off the light range and the sky
 * overlap.
 */
using GrottoFunctions;
using UnityEngine;

/// <summary>
/// This class will manage if the player should be able to see the stars interface.
/// </summary>
public class StarCollider : MonoBehaviour
{
    [SerializeField]
    Light m_light;

    [SerializeField]
    GameObject m_godrays;

    [SerializeField]
    Transform m_skyPlane;

    [SerializeField]
    bool m_lookingStars;

    [SerializeField]
    GameObject m_smallGodRays;

    BoxCollider m_collider;

    void Awake()
    {
        m_collider = GetComponent<BoxCollider>();
    }

    /// <summary>
    /// Disabling the collider also stops these trigger callbacks.
    /// </summary>
    public void Activate(bool yes)
    {
        m_light.enabled = yes;
        m_collider.enabled = yes;
    }

    private void OnTriggerStay(Collider other)
    {
        // Unity reports pitch as 0 to 360, so 315 to 330 means looking 30 to 45 degrees upward;
        // body yaw must also be between 160 and 180. This is evaluated for any collider, before
        // the tag check.
        m_lookingStars = (GameManager.Instance.FPSCamera.transform.localEulerAngles.x < 330f &&
            GameManager.Instance.FPSCamera.transform.localEulerAngles.x > 315f &&
            GameManager.Instance.firstPersonController.transform.eulerAngles.y > 160f &&
            GameManager.Instance.firstPersonController.transform.eulerAngles.y < 180f);
        if (other.tag == "Player" && (GameManager.Instance.inputFsm.CurrentState() == GameManager.Instance.stFps) && GameManager.Instance.canLookStars)
        {
            if (m_lookingStars)
            {
                StarsLight.Instance.SetLightRange(12.54f);

                if (GlobalInputs.Player.GetButtonDown("Interaction"))
                {
                    GameManager.Instance.OnZoomInput(GameManager.Instance.stStars);
                }

                MouseCursor.Instance.AddOverlap(MouseCursor.MOUSE_OVERLAPS.SKY);
            }
            else
            {
                StarsLight.Instance.SetLightRange(0);

                MouseCursor.Instance.RemoveOverlap(MouseCursor.MOUSE_OVERLAPS.SKY);
            }

        }
        else
        {
            MouseCursor.Instance.RemoveOverlap(MouseCursor.MOUSE_OVERLAPS.SKY);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!TutorialManager.Instance.LookStarsBool && GameManager.Instance.canLookStars)
        {
            TutorialManager.Instance.ShowTutorialMessage(true, TutorialManager.Instance.LookStarsText);
            TutorialManager.Instance.LookStarsBool = true;
        }
    }

    /// <summary>
    /// The tutorial message is hidden only while the select-star step has not been reached.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (!TutorialManager.Instance.SelectStarBool)
        {
            TutorialManager.Instance.ShowTutorialMessage(false);
            TutorialManager.Instance.LookStarsBool = false;
        }
        StarsLight.Instance.SetLightRange(0);
        MouseCursor.Instance.RemoveOverlap(MouseCursor.MOUSE_OVERLAPS.SKY);
    }
}

/*
 * Trigger volume that shows the NPC prompt on entry and, for movement triggers, hides the tutorial
 * message on exit; shared flags in TutorialManager limit each action to its first occurrence.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour
{
    [SerializeField]
    private bool m_movement;
    [SerializeField]
    private bool m_npc;

    /// <summary>
    /// Any collider entering counts, since there is no check on other.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (m_npc && !TutorialManager.Instance.TalkNPCBool)
        {
            TutorialManager.Instance.ShowTutorialMessage(true, TutorialManager.Instance.TalkNPCText);
            TutorialManager.Instance.TalkNPCBool = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (m_movement && !TutorialManager.Instance.MovementBool)
        {
            TutorialManager.Instance.MovementBool = true;
            TutorialManager.Instance.ShowTutorialMessage(false);
        }
    }
}

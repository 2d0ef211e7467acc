/*
 * Trigger volume that marks QuestionReminderUI active while a collider tagged Player is inside,
 * and clears the mark on exit.
 */
using UnityEngine;

public class QuestionReminderTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            QuestionReminderUI.Instance.Activate(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            QuestionReminderUI.Instance.Activate(false);
        }
    }
}

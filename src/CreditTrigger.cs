/*
 * When the player enters, starts the credits scroll, stops running, and destroys itself so it
 * fires only once.
 */
using UnityEngine;

public class CreditTrigger : MonoBehaviour
{
	void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            CreditsManager.Instance.Activate();
            GameManager.Instance.firstPersonController.canRun = false;
            Destroy(gameObject);
        }
	}
}

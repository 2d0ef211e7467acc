/*
 * In Awake, when no EventSystem exists, creates one with a forced-active StandaloneInputModule so
 * UI elements can receive input events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EventSystemChecker : MonoBehaviour
{
	void Awake ()
	{
		if (!FindObjectOfType<EventSystem> ()) {
			GameObject eventSystem = new GameObject ("EventSystem");
			eventSystem.AddComponent<EventSystem> ();
			var standaloneInputModule = eventSystem.AddComponent<StandaloneInputModule> ();
			standaloneInputModule.forceModuleActive = true;

		}
	}
}

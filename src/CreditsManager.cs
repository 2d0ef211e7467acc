/*
 * Single-instance credits panel that scrolls upward at speed units per second once Activate is
 * called. When its 2D collider leaves a trigger, it disables the first-person controller and shows
 * the game logo.
 */
using UnityEngine;

public class CreditsManager : MonoBehaviour
{
    public static CreditsManager Instance;

    public float speed = 15;
    bool active;

    void Awake()
    {
        // A second instance destroys its whole GameObject, not just the component.
        if (Instance == null)
            Instance = this;
        else
            Destroy(gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            Vector3 pos = GetComponent<RectTransform>().localPosition;
            pos.y += Time.deltaTime * speed;
            GetComponent<RectTransform>().localPosition = pos;
        }
    }

    public void Activate()
    {
        active = true;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // Fires on every 2D trigger exit, with no check of the other collider.
        ShowLogo();
    }

    void ShowLogo()
    {
        GameManager.Instance.firstPersonController.enabled = false;
        GameManager.Instance.ShowGameLogo();
    }
}

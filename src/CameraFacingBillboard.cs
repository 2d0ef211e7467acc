/*
 * Turns the object to face the same direction as a camera, by default the FPS camera, keeping only
 * yaw so the object stays upright.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
    [SerializeField]
    bool m_updateEveryFrame = true;

    public Camera m_Camera;

    void Start()
    {
        if (m_Camera == null)
            m_Camera = GameManager.Instance.FPSCamera;
    }

    void Update()
    {
        if (m_updateEveryFrame)
            LookAtPlayer();
    }

    /// <summary>
    /// This method is public so it can be called by hand when m_updateEveryFrame is off.
    /// </summary>
    public void LookAtPlayer()
    {
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
            Vector3.up);

        // Drops pitch and roll from the look rotation.
        transform.rotation = Quaternion.Euler(0f, transform.rotation.eulerAngles.y, 0f);
    }
}

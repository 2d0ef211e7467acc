/*
 * Aims a camera while viewing the stars. With a mouse, it turns by the mouse deltas within fixed
 * pitch and yaw limits; with a controller, it eases toward midAngleStars; while paused, it does
 * nothing. Init seeds the target angles from the camera.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;


public class SimplelMouseLook : MonoBehaviour
{
    [SerializeField] MouseLook m_MouseLook;
    public Transform mCamera;

    private Vector3 m_CameraTargetRot;
    private bool m_canUpdate;

    public Vector3 midAngleStars;

    private void Update()
    {
        if (GameManager.Instance.gamePaused == false)
        {
            if (GameSettings.Instance.IsControllerConnected() == false)
            {
                RotateView();
            }
            else
            {
                SetCameraRotationMiddle();
            }
        }
    }

    public void Init(Transform mCamera)
    {
        m_CameraTargetRot = mCamera.localRotation.eulerAngles;
        // Euler angles come back in 0..360. Pitch above 180 is shifted down, so 350 becomes -10.
        // Yaw is always shifted by -360, so 180 becomes -180.
        m_CameraTargetRot.x = (m_CameraTargetRot.x > 180)? m_CameraTargetRot.x - 360 : m_CameraTargetRot.x;
        m_CameraTargetRot.y = m_CameraTargetRot.y - 360;
    }

    private void RotateView()
    {
        float xRot = Input.GetAxis("Mouse X") * m_MouseLook.XSensitivity;
        float yRot = Input.GetAxis("Mouse Y") * m_MouseLook.YSensitivity;

        m_CameraTargetRot.x -= yRot;
        m_CameraTargetRot.y += xRot;

        m_CameraTargetRot.x = (m_CameraTargetRot.x > 180) ? m_CameraTargetRot.x - 360 : m_CameraTargetRot.x;
        m_CameraTargetRot.y = (m_CameraTargetRot.y > 180) ? m_CameraTargetRot.y - 360 : m_CameraTargetRot.y;

        // Pitch stays between -70 and -5 and yaw between -220 and -160, a 60-degree window centred
        // on -190.
        m_CameraTargetRot.x = Mathf.Clamp(m_CameraTargetRot.x, -70, -5);
        m_CameraTargetRot.y = Mathf.Clamp(m_CameraTargetRot.y, -220, -160);

        mCamera.localRotation = Quaternion.Euler(m_CameraTargetRot);
    }

    void SetCameraRotationMiddle()
    {
        // Covers deltaTime*5 of the remaining rotation each frame, so the camera eases in instead
        // of snapping.
        mCamera.localRotation = Quaternion.Slerp(mCamera.localRotation, Quaternion.Euler(midAngleStars), Time.deltaTime*5);
    }
}

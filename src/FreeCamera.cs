/*
 * Free-flying camera that reads its input axes through GlobalInputs.Player. Each frame it turns by
 * the view axes and moves along its own forward and right directions by the movement axes, with
 * both scaled by frame time. The object deactivates itself in Awake, so it only runs once
 * something enables it, and each enable resets the target rotation to the current local rotation.
 * Pitch is clamped between minimumX and maximumX and roll is dropped every frame.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class FreeCamera : MonoBehaviour
{
    public static FreeCamera Instance;

    public float XSensitivity;
    public float YSensitivity;
    public float cameraSpeed;
    public float minimumX = -90f;
    public float maximumX = 90f;

    private Quaternion targetRotation;
    private Vector3 targetLocation;
    private PostProcessLayer layer;

    private void Awake()
    {
        if (Instance == null)
            Instance = this;
        else
            Destroy(gameObject);
        // Every instance starts inactive, including the one kept as Instance.
        gameObject.SetActive(false);
        layer = GetComponent<PostProcessLayer>();
    }

    private void OnEnable()
    {
        Init();
    }

    private void Update()
    {
        Rotation();
        Translation();
    }

    private void Init()
    {
        targetRotation = transform.localRotation;
    }

    private void Rotation()
    {
        float _HRotation = GlobalInputs.Player.GetAxis("Horizontal view") * XSensitivity * Time.deltaTime;
        float _VRotation = GlobalInputs.Player.GetAxis("Vertical view") * YSensitivity * Time.deltaTime;

        // The vertical axis is negated because a negative X rotation tilts the view up in Unity,
        // so a positive axis value looks upward.
        targetRotation *= Quaternion.Euler(-_VRotation, _HRotation, 0f);
        targetRotation = ClampRotationAroundXAxis(targetRotation);

        Vector3 _euler = targetRotation.eulerAngles;
        // Zeroing z removes the roll that builds up from combining pitch and yaw in local space.
        _euler.z = 0f;
        targetRotation = Quaternion.Euler(_euler);

        transform.rotation = targetRotation;
    }

    private void Translation()
    {
        float _HTranslation = GlobalInputs.Player.GetAxis("Horizontal movement") * cameraSpeed * Time.deltaTime;
        float _VTranslation = GlobalInputs.Player.GetAxis("Vertical movement") * cameraSpeed * Time.deltaTime;

        // Movement follows the camera's facing, so moving forward while looking down also
        // descends.
        transform.position += _VTranslation * transform.forward + _HTranslation * transform.right;
    }

    private Quaternion ClampRotationAroundXAxis(Quaternion q)
    {
        // Dividing by w makes x equal the tangent of half the pitch; for example, x 0.577 gives 60
        // degrees, which stays within the default ±90 limits, and the clamped angle is then turned
        // back into x.
        q.x /= q.w;
        q.y /= q.w;
        q.z /= q.w;
        q.w = 1.0f;

        var angleX = 2.0f * Mathf.Rad2Deg * Mathf.Atan(q.x);

        angleX = Mathf.Clamp(angleX, minimumX, maximumX);
        q.x = Mathf.Tan(0.5f * Mathf.Deg2Rad * angleX);

        return q;
    }
}

/*
 * Spins a rigidbody wheel about its local X axis with the arrow keys and passes its spin rate to a
 * material. Up applies negative torque and Down positive; ForceMode.Acceleration makes the push
 * ignore mass.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    static class Uniforms
    {
        /// <summary>
        /// Shader property ID, looked up once and reused.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises Unity's default cap of 7 rad/s so the wheel can spin fast.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow)) {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1 *acceleration, 0, 0), ForceMode.Acceleration);
            
        } else if (Input.GetKey(KeyCode.DownArrow)) {
            m_Rigidbody.AddRelativeTorque(new Vector3(1 * acceleration, 0, 0), ForceMode.Acceleration);
         
        }

        // The spin rate is divided by 100 and then clamped to ±0.25. For example, -20 rad/s about
        // X gives 0.2, and anything beyond 25 rad/s saturates.
        var motionAmount = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(
                Uniforms._MotionAmount,
                Mathf.Clamp(motionAmount, -0.25f, 0.25f)
            );
        }
    }
}

// Stand-in for Unity Standard Assets' MouseLook (UnityStandardAssets.Characters.FirstPerson): mouse
// sensitivities, yaw applied to the character body and pitch to its camera, clamped.
using System;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [Serializable]
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;
        public float MinimumX = -90f;
        public float MaximumX = 90f;

        public void LookRotation(Transform character, Transform camera)
        {
            float yRot = Input.GetAxis("Mouse X") * XSensitivity;
            float xRot = Input.GetAxis("Mouse Y") * YSensitivity;

            character.localRotation *= Quaternion.Euler(0f, yRot, 0f);
            if (camera == null) return;

            Vector3 euler = camera.localEulerAngles;
            float pitch = euler.x > 180f ? euler.x - 360f : euler.x;
            euler.x = Mathf.Clamp(pitch - xRot, MinimumX, MaximumX);
            camera.localEulerAngles = euler;
        }
    }
}

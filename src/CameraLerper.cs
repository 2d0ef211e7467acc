/*
 * Places this transform between origin and destiny from one blend value, moving position linearly
 * and rotation spherically.
 */
using UnityEngine;

public class CameraLerper : MonoBehaviour
{
    public Transform origin;
    public Transform destiny;
    public float currentPos;

    void Update()
    {

    }

    /// <summary>
    /// Lerp and Slerp clamp amount to 0..1, so 0.5 lands midway, while currentPos keeps the raw
    /// value.
    /// </summary>
    public void SetPosition(float amount)
    {
        currentPos = amount;
        transform.position = Vector3.Lerp(origin.position, destiny.position, amount);
        transform.rotation = Quaternion.Slerp(origin.rotation, destiny.rotation, amount);
    }


}

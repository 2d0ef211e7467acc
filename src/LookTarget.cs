/*
 * Turns this object to face its target around the vertical axis only, each frame or on demand.
 */
using UnityEngine;

public class LookTarget : MonoBehaviour
{
    public Transform target;

    public bool updateEveryFrame;

    private void Update()
	{
        if(updateEveryFrame)
		{
            LookToTarget();

		}
	}

    public void LookToTarget()
    {
        transform.LookAt(target);

        var euler = transform.rotation.eulerAngles;

        euler.x = 0;
        euler.z = 0;

        transform.rotation = Quaternion.Euler(euler);
    }
}

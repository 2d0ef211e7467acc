/*
 * Re-renders one reflection probe on demand, or once per frame for a given number of seconds
 * through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReflectionProbeController : MonoBehaviour
{
    public ReflectionProbe target;

    public void Bake()
    {
        target.RenderProbe();
    }

    public void BakeForSeconds(float time)
    {
        StartCoroutine(RenderForSecondsRoutine(time));
    }
    IEnumerator RenderForSecondsRoutine(float time)
    {
        float counter = 0;

        // A time of zero or less renders nothing.
        while (time > counter)
        {
            counter += Time.deltaTime;

            Bake();

            yield return null;
        }
    }
}

/*
 * Singleton that drives the door lamps from one scale value by tweening their transforms and
 * setting each point light and its PointLightBlink.
 */
using UnityEngine;
using DG.Tweening;

public class LampManager : MonoBehaviour
{
    public Transform[] doorLights;
    public Light[] doorPointLights;

    static LampManager s_instance;
    public static LampManager Instance
    {
        get
        {
            return s_instance;
        }
    }
    private void Awake()
    {
        if (s_instance == null)
        {
            s_instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void TurnDoorLightsOn(float scale)
    {
        foreach(Transform t in doorLights)
        {
            t.DOScale(scale, 1);
        }

        foreach (Light l in doorPointLights)
        {
            // Intensity is set to scale times 8 at once, but PointLightBlink recomputes it every
            // frame from its multipliers; each point light must carry that component.
            l.intensity = scale * 8;

            l.gameObject.GetComponent<PointLightBlink>().targetIntensityMultiplier = scale;
            l.gameObject.GetComponent<PointLightBlink>().intensityMultiplier = 1 - scale;
        }
    }
}

using UnityEngine;

public class DayLightController : MonoSingleton<DayLightController>
{
    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        //Update reflex probes
        MonoSingleton<ReflectionProbeManager>.Instance.UpdateAll();
    }
}

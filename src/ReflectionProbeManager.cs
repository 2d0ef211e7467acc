/*
 * Coordinates three reflection probe controllers: all three render once at start, and the main one
 * also renders every frame while updateMain is set, or for a requested time.
 */
using UnityEngine;

public class ReflectionProbeManager : MonoSingleton<ReflectionProbeManager>
{
    public ReflectionProbeController main;
    public ReflectionProbeController wall1;
    public ReflectionProbeController wall2;

    public bool updateMain;

    public void UpdateMainForSeconds(float seconds)
    {
        main.BakeForSeconds(seconds);
    }

    public void UpdateAll()
    {
        main.Bake();
        wall1.Bake();
        wall2.Bake();
    }

    private void Start()
    {
        UpdateAll();
    }
    private void Update()
    {
        if(updateMain)
        {
            main.Bake();
        }
    }
}

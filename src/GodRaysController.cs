using DG.Tweening;
using UnityEngine;

public class GodRaysController : MonoSingleton<GodRaysController>
{
    public ParticleSystem dust;
    public MeshRenderer rays;

    // Start is called before the first frame update
    void Start()
    {
        HideRays();
    }

    public void ShowRays()
    {
        Debug.Log("SHOWING RAYS");
        ParticleSystem.EmissionModule em = dust.emission;
        em.enabled = true;
        rays.material.DOFloat(1, "_Opacity", 2f);
    }

    public void HideRays()
    {
        ParticleSystem.EmissionModule em = dust.emission;
        em.enabled = false;

        rays.material.DOFloat(0, "_Opacity", 2f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

/*
 * Tweens the range of this object's Light through one shared instance, which starts the range at
 * zero.
 */
using DG.Tweening;
using UnityEngine;

public class StarsLight : MonoBehaviour
{
    public static StarsLight Instance;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        SetLightRange(0, 0);
    }

    public void SetLightRange(float value, float time = 1)
    {
        DOTween.To(() => GetComponent<Light>().range, x => GetComponent<Light>().range = x, value, time);
    }

}

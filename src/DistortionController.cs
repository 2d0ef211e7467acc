/*
 * Uses DOTween to tween two material parameters that show or hide a distortion overlay and its
 * icon, reachable through a static Instance.
 */
using UnityEngine;
using DG.Tweening;

public class DistortionController : MonoBehaviour
{
    public MeshRenderer filter;
    public SpriteRenderer icon;

    public static DistortionController Instance{ get; private set; }

    void Awake()
    {
        // A second instance destroys only this component, so its GameObject stays in the scene.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    private void Start()
    {
        // Starts hidden: _XTime tweens to 1 and _Threshold to 0, the reverse of Show.
        Hide(2, 1.75f);
    }

    public void Show(float matTime = 2, float iconTime = 1.75f)
    {
        filter.material.DOFloat(0, "_XTime", matTime);
        icon.material.DOFloat(1, "_Threshold", iconTime);
    }

    public void Hide(float matTime = 2, float iconTime = 1.75f)
    {
        filter.material.DOFloat(1, "_XTime", matTime);
        icon.material.DOFloat(0, "_Threshold", iconTime);
    }

    public void SetSprite(Sprite sprite)
    {
        icon.sprite = sprite;
    }
}

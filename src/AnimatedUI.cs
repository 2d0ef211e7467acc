/*
 * Moves a UI element along optional X and Y animation curves, driven by a normalised time that
 * chases targetTime each frame. The chase is either a constant-speed step or an eased approach.
 * Curve values are scaled by the parent CanvasScaler's reference resolution to give an anchored
 * position. An axis with its animation off keeps its current position.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimatedUI : MonoBehaviour
{
    public float speed = 5;

    RectTransform rtransform;
    /// <summary>
    /// The component is looked up on first use and cached, so subclasses can read it at any point
    /// without a lookup every frame.
    /// </summary>
    protected RectTransform rectTransform { get { if (rtransform == null) rtransform = GetComponent<RectTransform>(); return rtransform; } }
    CanvasScaler cScaler;
    protected CanvasScaler scaler { get { if (cScaler == null) cScaler = GetComponentInParent<CanvasScaler>(); return cScaler; } }

    [SerializeField]
    AnimationCurve xPosition;
    [SerializeField]
    AnimationCurve yPosition;
    protected float time;
    [SerializeField]
    bool useXAnimation;
    [SerializeField]
    bool useYAnimation;
    [SerializeField]
    bool Linear;

    public float targetTime = 0;

    protected virtual void Update()
    {
        UITranslate();
    }

    protected void UITranslate()
    {
        if (Linear)
        {
            if (targetTime < time)
            {
                // With time above the target, the step is negative and the clamp floor is
                // targetTime, so the step cannot overshoot; e.g. time 0.8, target 0.2, speed 5,
                // deltaTime 0.02 gives 0.7.
                time = Mathf.Clamp(time + Time.deltaTime * speed * Mathf.Sign(targetTime - time), targetTime, 1);
            }
            else
            {
                time = Mathf.Clamp(time + Time.deltaTime * speed * Mathf.Sign(targetTime - time), 0, targetTime);
            }

        }
        else
        {
            // Each frame closes the fraction deltaTime*speed of the remaining gap, so the motion
            // slows near the target and only approaches it.
            time = Mathf.Lerp(time, targetTime, Time.deltaTime * speed);

        }
        time = Mathf.Clamp01(time);
        Vector2 pos = Vector2.zero;
        if (useYAnimation)
        {
            // The curve gives a fraction of the reference resolution, e.g. 0.5 against a reference
            // height of 1080 gives y 540.
            pos.y = yPosition.Evaluate(time) * scaler.referenceResolution.y;
        }
        else
        {
            pos.y = rectTransform.anchoredPosition.y;
        }
        if (useXAnimation)
        {
            pos.x = xPosition.Evaluate(time) * scaler.referenceResolution.x;
        }
        else
        {
            pos.x = rectTransform.anchoredPosition.x;
        }
        rectTransform.anchoredPosition = pos;

    }
	
    /// <summary>
    /// Jumps straight to the given time with no transition and applies the position in the same
    /// call.
    /// </summary>
    public void SetAnimationAtTime(float time)
    {
        targetTime = time;
        this.time = time;
        UITranslate();
    }

    public float GetAnimationTime()
    {
        return time;
    }
    
}

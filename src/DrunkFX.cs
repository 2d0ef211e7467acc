/*
 * Post-processing settings for the drunk effect, run before transparent objects, with a blend from
 * 0 to 1.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

[System.Serializable]
[PostProcess(typeof(DrunkFXRenderer), PostProcessEvent.BeforeTransparent, "Custom/Drunk", true)]
public sealed class DrunkFX : PostProcessEffectSettings
{
    [Range(0f, 1f), Tooltip("Grayscale effect intensity.")]
    public FloatParameter blend = new FloatParameter { value = 0.5f };
}

/*
 * Post-processing settings for a twirl effect after the stack; the strength ranges from -100 to
 * 100 and is sent to its shader.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

[System.Serializable]
[PostProcess(typeof(TwirlFXRenderer), PostProcessEvent.AfterStack, "Custom/Twirl", true)]
public sealed class TwirlFX : PostProcessEffectSettings
{
    [Range(-100f, 100f), Tooltip("Twirl intensity")]
    public FloatParameter TwirlStrength = new FloatParameter { value = 0f };
}

/*
 * Post-processing settings for posterizing after the stack, with one strength value that the
 * renderer passes to its shader.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

[System.Serializable]
[PostProcess(typeof(PosterizeFXRenderer), PostProcessEvent.AfterStack, "Custom/Posterize", true)]
public sealed class PosterizeFX : PostProcessEffectSettings
{
    [Range(2f, 500f), Tooltip("Posterize intensity")]
    public FloatParameter PosterizeStrength = new FloatParameter { value = 0f };
}

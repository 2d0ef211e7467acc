/*
 * Post-processing settings for a fade toward a color, applied after the stack; the renderer passes
 * both values to the color fade shader.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

[System.Serializable]
[PostProcess(typeof(CustomColorFadeFXRenderer), PostProcessEvent.AfterStack, "Custom/Custom color fade", true)]
public sealed class CustomColorFadeFX : PostProcessEffectSettings
{
    [Range(0f, 1f), Tooltip("Color")]
    public ColorParameter color = new ColorParameter { value = Color.white };

    [Range(0f, 1f), Tooltip("Fade")]
    public FloatParameter fade = new FloatParameter { value = 0f };
}

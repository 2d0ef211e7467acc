/*
 * Post-processing settings for a suction effect after the stack, with a strength from 0 to 15 sent
 * to its shader.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

[System.Serializable]
[PostProcess(typeof(SuctionFXRenderer), PostProcessEvent.AfterStack, "Custom/Suction", true)]
public sealed class SuctionFX : PostProcessEffectSettings
{
    [Range(0f, 15f), Tooltip("Suction intensity")]
    public FloatParameter SuctionStrength = new FloatParameter { value = 0f };
}

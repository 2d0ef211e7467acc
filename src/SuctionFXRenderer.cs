/*
 * Renders the suction effect by passing its strength to the hidden shader as _SuctionStrength and
 * blitting source to destination with pass 0.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public sealed class SuctionFXRenderer : PostProcessEffectRenderer<SuctionFX>
{
    public override void Render(PostProcessRenderContext context)
    {
        var sheet = context.propertySheets.Get(Shader.Find("Hidden/Custom/Suction"));
        sheet.properties.SetFloat("_SuctionStrength", settings.SuctionStrength);
        RuntimeUtilities.BlitFullscreenTriangle(context.command, context.source, context.destination, sheet, 0);
    }
}

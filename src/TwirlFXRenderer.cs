/*
 * Renders the twirl effect by sending the strength to the hidden Twirl shader under the
 * _TwirldStrength name, then blitting with pass 0.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public sealed class TwirlFXRenderer : PostProcessEffectRenderer<TwirlFX>
{
    public override void Render(PostProcessRenderContext context)
    {
        var sheet = context.propertySheets.Get(Shader.Find("Hidden/Custom/Twirl"));
        sheet.properties.SetFloat("_TwirldStrength", settings.TwirlStrength);
        RuntimeUtilities.BlitFullscreenTriangle(context.command, context.source, context.destination, sheet, 0);
    }
}

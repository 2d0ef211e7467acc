/*
 * Renders the drunk effect by passing the blend setting to its hidden shader as _Blend and
 * blitting source to destination with pass 0.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public sealed class DrunkFXRenderer : PostProcessEffectRenderer<DrunkFX>
{
    public override void Render(PostProcessRenderContext context)
    {
        var sheet = context.propertySheets.Get(Shader.Find("Hidden/Custom/Drunk"));
        sheet.properties.SetFloat("_Blend", settings.blend);
        RuntimeUtilities.BlitFullscreenTriangle(context.command, context.source, context.destination, sheet, 0);
    }
}

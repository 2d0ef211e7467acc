/*
 * Renders the posterize effect by sending the strength setting to the hidden shader as
 * _PosterizeStrength and blitting source to destination with pass 0.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public sealed class PosterizeFXRenderer : PostProcessEffectRenderer<PosterizeFX>
{
    public override void Render(PostProcessRenderContext context)
    {
        var sheet = context.propertySheets.Get(Shader.Find("Hidden/Custom/Posterize"));
        sheet.properties.SetFloat("_PosterizeStrength", settings.PosterizeStrength);
        RuntimeUtilities.BlitFullscreenTriangle(context.command, context.source, context.destination, sheet, 0);
    }
}

/*
 * Renders the color fade by copying the settings' fade and color into the hidden shader's
 * properties and blitting the source to the destination through pass 0.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public sealed class CustomColorFadeFXRenderer : PostProcessEffectRenderer<CustomColorFadeFX>
{
    public override void Render(PostProcessRenderContext context)
    {
        var sheet = context.propertySheets.Get(Shader.Find("Hidden/Custom/CustomColorFade"));
        sheet.properties.SetFloat("_Fade", settings.fade);
        sheet.properties.SetColor("_Color", settings.color);
        RuntimeUtilities.BlitFullscreenTriangle(context.command, context.source, context.destination, sheet, 0);
    }
}

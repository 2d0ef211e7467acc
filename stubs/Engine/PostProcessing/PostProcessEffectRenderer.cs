// Stand-in for Unity's Post Processing Stack v2 (UnityEngine.Rendering.PostProcessing): effect renderers,
// the render context they draw with, property sheets and RuntimeUtilities' blit helper.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public abstract class PostProcessEffectRenderer
    {
        public virtual void Init() { }
        public abstract void Render(PostProcessRenderContext context);
        public virtual void Release() { }
        internal abstract void SetSettings(PostProcessEffectSettings settings);
    }

    public abstract class PostProcessEffectRenderer<T> : PostProcessEffectRenderer where T : PostProcessEffectSettings
    {
        public T settings { get; internal set; }
        internal override void SetSettings(PostProcessEffectSettings settings) { this.settings = (T)settings; }
    }

    public sealed class PostProcessRenderContext
    {
        public Camera camera;
        public CommandBuffer command = new CommandBuffer { name = "Post-processing" };
        public PropertySheetFactory propertySheets = new PropertySheetFactory();
        public RenderTargetIdentifier source = BuiltinRenderTextureType.CameraTarget;
        public RenderTargetIdentifier destination = BuiltinRenderTextureType.CameraTarget;
    }

    public sealed class PropertySheet
    {
        internal string shader;
        public MaterialPropertyBlock properties { get; } = new MaterialPropertyBlock();
    }

    // One sheet per shader, kept across frames (keyed by the shader's name).
    public sealed class PropertySheetFactory
    {
        readonly Dictionary<string, PropertySheet> m_Sheets = new Dictionary<string, PropertySheet>();

        public PropertySheet Get(Shader shader)
        {
            if (shader == null)
                throw new ArgumentException("Invalid shader (null)");
            // Stack v2 keys its sheets by the Shader object rather than its name, and each sheet
            // wraps a material.
            if (!m_Sheets.TryGetValue(shader.name, out PropertySheet sheet))
                m_Sheets[shader.name] = sheet = new PropertySheet { shader = shader.name };
            return sheet;
        }
    }

    public static class RuntimeUtilities
    {
        public static void BlitFullscreenTriangle(this CommandBuffer cmd, RenderTargetIdentifier source, RenderTargetIdentifier destination, PropertySheet propertySheet, int pass)
        {
            // Stack v2's helper queues a render-target switch and a triangle draw instead; this
            // only records the blit.
            cmd.blits.Add(new CommandBuffer.Blit { source = source, destination = destination, sheet = propertySheet, pass = pass });
        }
    }
}

// Stand-in for Unity's Post Processing Stack v2 PostProcessLayer (UnityEngine.Rendering.PostProcessing):
// the per-camera renderer. Each LateUpdate it gathers the settings of every active volume's profile and,
// for each enabled custom effect (a settings class with [PostProcess]), renders it with the renderer the
// attribute names: created, given its settings and Init'ed once per settings instance, then Render'ed
// every frame with one shared context whose property sheets keep what the renderers set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessLayer : MonoBehaviour
    {
        readonly Dictionary<PostProcessEffectSettings, PostProcessEffectRenderer> m_Renderers =
            new Dictionary<PostProcessEffectSettings, PostProcessEffectRenderer>();

        // Read back by tests: the context of the last rendered frame (its command holds that frame's blits)
        // and the renderer made for each settings instance.
        public PostProcessRenderContext context { get; } = new PostProcessRenderContext();
        public IReadOnlyDictionary<PostProcessEffectSettings, PostProcessEffectRenderer> renderers { get { return m_Renderers; } }

        void LateUpdate()
        {
            foreach (PostProcessEffectSettings gone in m_Renderers.Keys.Where(s => s == null).ToList())
            {
                m_Renderers[gone].Release();
                m_Renderers.Remove(gone);
            }

            var effects = new List<KeyValuePair<PostProcessEvent, PostProcessEffectRenderer>>();
            foreach (PostProcessVolume volume in FindObjectsOfType<PostProcessVolume>())
            {
                if (!volume.isActiveAndEnabled || volume.weight <= 0f || volume.profile == null) continue;
                foreach (PostProcessEffectSettings settings in volume.profile.settings)
                {
                    if (settings == null || !settings.active || !settings.enabled.value) continue;
                    var attribute = (PostProcessAttribute)Attribute.GetCustomAttribute(settings.GetType(), typeof(PostProcessAttribute));
                    if (attribute == null) continue;
                    if (!m_Renderers.TryGetValue(settings, out PostProcessEffectRenderer renderer))
                    {
                        renderer = (PostProcessEffectRenderer)Activator.CreateInstance(attribute.renderer);
                        renderer.SetSettings(settings);
                        renderer.Init();
                        m_Renderers.Add(settings, renderer);
                    }
                    effects.Add(new KeyValuePair<PostProcessEvent, PostProcessEffectRenderer>(attribute.eventType, renderer));
                }
            }

            // Injection points in order; between effects the image goes through two ping-ponged temporaries.
            effects = effects.OrderBy(e => e.Key).ToList();
            context.camera = GetComponent<Camera>();
            context.command.Clear();
            RenderTargetIdentifier source = BuiltinRenderTextureType.CameraTarget;
            for (int i = 0; i < effects.Count; i++)
            {
                context.source = source;
                context.destination = i == effects.Count - 1
                    ? new RenderTargetIdentifier(BuiltinRenderTextureType.CameraTarget)
                    : new RenderTargetIdentifier(i % 2 + 1);
                effects[i].Value.Render(context);
                source = context.destination;
            }
        }

        void OnDisable()
        {
            foreach (PostProcessEffectRenderer renderer in m_Renderers.Values) renderer.Release();
            m_Renderers.Clear();
        }
    }
}

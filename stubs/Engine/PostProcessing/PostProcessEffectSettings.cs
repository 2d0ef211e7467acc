// Stand-in for Unity's Post Processing Stack v2 (UnityEngine.Rendering.PostProcessing): effect settings,
// their override parameters, the [PostProcess] attribute and the built-in ChromaticAberration settings.
using System;

namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>
    /// Stack v2 also has BeforeStack, value 1, between these two.
    /// </summary>
    public enum PostProcessEvent { BeforeTransparent, AfterStack = 2 }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class PostProcessAttribute : Attribute
    {
        public readonly Type renderer;
        public readonly PostProcessEvent eventType;
        public readonly string menuItem;
        public readonly bool allowInSceneView;

        public PostProcessAttribute(Type renderer, PostProcessEvent eventType, string menuItem, bool allowInSceneView = true)
        {
            this.renderer = renderer;
            this.eventType = eventType;
            this.menuItem = menuItem;
            this.allowInSceneView = allowInSceneView;
        }
    }

    [Serializable]
    public abstract class ParameterOverride
    {
        public bool overrideState;
    }

    [Serializable]
    public class ParameterOverride<T> : ParameterOverride
    {
        public T value;

        public static implicit operator T(ParameterOverride<T> prop) { return prop.value; }
    }

    [Serializable] public sealed class FloatParameter : ParameterOverride<float> { }
    [Serializable] public sealed class ColorParameter : ParameterOverride<Color> { }
    [Serializable] public sealed class BoolParameter : ParameterOverride<bool> { }

    [Serializable]
    public class PostProcessEffectSettings : ScriptableObject
    {
        public bool active = true;
        public BoolParameter enabled = new BoolParameter { value = true, overrideState = true };
    }

    [Serializable]
    public sealed class ChromaticAberration : PostProcessEffectSettings
    {
        /// <summary>
        /// Stack v2's ChromaticAberration also has a spectral lookup texture and a fast mode.
        /// </summary>
        public FloatParameter intensity = new FloatParameter { value = 0f };
    }
}

// Stand-in for Unity's Post Processing Stack v2 (UnityEngine.Rendering.PostProcessing): the volume
// component and the profile asset holding a list of effect settings.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessVolume : MonoBehaviour
    {
        /// <summary>
        /// A plain field here; in Stack v2, reading profile gives the volume its own copy of
        /// sharedProfile.
        /// </summary>
        public PostProcessProfile profile;
        public bool isGlobal;
        public float weight = 1f;
    }

    public sealed class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public T AddSettings<T>() where T : PostProcessEffectSettings { return (T)AddSettings(typeof(T)); }

        public PostProcessEffectSettings AddSettings(Type type)
        {
            if (settings.Exists(s => s != null && s.GetType() == type))
                throw new InvalidOperationException("Effect already exists in the stack");
            var effect = (PostProcessEffectSettings)CreateInstance(type);
            effect.name = type.Name;
            effect.enabled.value = true;
            settings.Add(effect);
            return effect;
        }

        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            foreach (PostProcessEffectSettings s in settings)
            {
                if (s != null && s.GetType() == typeof(T))
                {
                    outSetting = (T)s;
                    return true;
                }
            }
            outSetting = null;
            return false;
        }
    }
}

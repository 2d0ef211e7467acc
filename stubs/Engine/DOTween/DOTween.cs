// Stand-in for Demigiant's DOTween plug-in (DG.Tweening): the DOTween entry points and the small public enums/delegates src uses.
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast }

    public enum LogBehaviour { Default, ErrorsOnly }

    public static class DOTween
    {
        internal static bool useSafeMode = true;
        internal static LogBehaviour logBehaviour = LogBehaviour.Default;

        /// <summary>
        /// Init here returns nothing and ignores recycleAllByDefault, unlike DOTween, whose Init
        /// returns an object for further settings and uses that flag to set whether killed tweens
        /// are recycled.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            if (useSafeMode.HasValue) DOTween.useSafeMode = useSafeMode.Value;
            if (logBehaviour.HasValue) DOTween.logBehaviour = logBehaviour.Value;
            TweenManager.EnsureHooked();
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => TweenManager.Create(FloatPlugin.Instance, getter, setter, endValue, duration, default(FloatOptions), null);

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => TweenManager.Create(VectorPlugin.Instance, getter, setter, endValue, duration, default(VectorOptions), null);

        // Virtual float tween: the value starts at startValue and only goes to the setter.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float v = startValue;
            return To(() => v, x => { v = x; setter(x); }, endValue, duration);
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            TweenManager.Add(s);
            return s;
        }
    }
}

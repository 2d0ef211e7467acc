// Stand-in for Demigiant's DOTween plug-in (DG.Tweening): the chained settings (TweenSettingsExtensions), Duration (TweenExtensions)
// and the shortcut extensions src calls (ShortcutExtensions for Transform/Material, DOTweenModuleUI for Image, the TMP_Text module).
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        // Taken into account when the tween starts: the end value becomes start + end.
        public static T SetRelative<T>(this T t) where T : Tween
        {
            if (!t.started) t.isRelative = true;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t.started) return t;
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static float Duration(this Tween t, bool includeLoops = true) => includeLoops ? t.FullDuration : t.duration;
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored in this stub, unlike DOTween, which rounds the tweened values to
        /// whole numbers when it is true; DOMoveX, DOMoveY and DOLocalMoveZ below ignore it in the
        /// same way.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Position(target, endValue, duration, AxisConstraint.None);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Position(target, new Vector3(endValue, 0, 0), duration, AxisConstraint.X);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Position(target, new Vector3(0, endValue, 0), duration, AxisConstraint.Y);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
            => TweenManager.Create(VectorPlugin.Instance, () => target.localPosition, x => target.localPosition = x,
                new Vector3(0, 0, endValue), duration, new VectorOptions { axisConstraint = AxisConstraint.Z }, target);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
            => Scale(target, endValue, duration, AxisConstraint.None);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
            => Scale(target, new Vector3(endValue, endValue, endValue), duration, AxisConstraint.None);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
            => Scale(target, new Vector3(0, endValue, 0), duration, AxisConstraint.Y);

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => TweenManager.Create(QuaternionPlugin.Instance, () => target.rotation, x => target.rotation = x,
                endValue, duration, default(QuaternionOptions), target);

        public static TweenerCore<float, float, FloatOptions> DOFloat(this Material target, float endValue, string property, float duration)
            => TweenManager.Create(FloatPlugin.Instance, () => target.GetFloat(property), x => target.SetFloat(property, x),
                endValue, duration, default(FloatOptions), target);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material target, Color endValue, string property, float duration)
            => TweenManager.Create(ColorPlugin.Instance, () => target.GetColor(property), x => target.SetColor(property, x),
                endValue, duration, default(ColorOptions), target);

        static TweenerCore<Vector3, Vector3, VectorOptions> Position(Transform target, Vector3 endValue, float duration, AxisConstraint axis)
            => TweenManager.Create(VectorPlugin.Instance, () => target.position, x => target.position = x,
                endValue, duration, new VectorOptions { axisConstraint = axis }, target);

        static TweenerCore<Vector3, Vector3, VectorOptions> Scale(Transform target, Vector3 endValue, float duration, AxisConstraint axis)
            => TweenManager.Create(VectorPlugin.Instance, () => target.localScale, x => target.localScale = x,
                endValue, duration, new VectorOptions { axisConstraint = axis }, target);
    }

    public static class DOTweenModuleUI
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
            => TweenManager.Create(ColorPlugin.Instance, () => target.color, x => target.color = x,
                new Color(0, 0, 0, endValue), duration, new ColorOptions { alphaOnly = true }, target);
    }

    public static class ShortcutExtensionsTMPText
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this TMP_Text target, Color endValue, float duration)
            => TweenManager.Create(ColorPlugin.Instance, () => target.color, x => target.color = x,
                endValue, duration, default(ColorOptions), target);
    }
}

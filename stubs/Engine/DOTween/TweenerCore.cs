// Stand-in for Demigiant's DOTween plug-in (DG.Tweening.Core): the getter/setter delegates and the typed tweener.
using DG.Tweening.Plugins;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal T2 startValue, endValue, changeValue;
        internal TPlugOptions plugOptions;
        internal TweenPlugin<T1, T2, TPlugOptions> plugin;

        internal TweenerCore() { }

        // Start and change are taken from the target's value when the tween first runs.
        protected override void Startup()
        {
            startValue = plugin.FromValue(getter());
            if (isRelative) endValue = plugin.Add(startValue, endValue);
            changeValue = plugin.Change(startValue, endValue, plugOptions);
        }

        internal override void Apply(float easedT)
            => setter(plugin.Evaluate(getter, startValue, changeValue, easedT, plugOptions));
    }
}

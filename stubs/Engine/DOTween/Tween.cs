// Stand-in for Demigiant's DOTween plug-in (DG.Tweening): Tween/Tweener/Sequence and the manager that ticks them after the scripts' Update.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float duration;            // one loop
        internal int loops = 1;             // -1 = forever
        internal LoopType loopType = LoopType.Restart;
        internal bool isRelative, active = true, started, completed;
        internal float position;            // elapsed time over all loops
        internal float sequencedPosition;   // start on the parent sequence's timeline
        internal TweenCallback onComplete;

        internal float FullDuration => duration <= 0 ? 0 : loops < 0 ? float.PositiveInfinity : duration * loops;

        // Moves to the given time (over all loops), rendering what lies between.
        internal void Goto(float to)
        {
            float full = FullDuration;
            if (to > full) to = full;
            if (to < 0) to = 0;
            if (!started) { started = true; Startup(); }
            Render(to);
            position = to;
            if (to >= full && !completed)
            {
                completed = true;
                onComplete?.Invoke();
            }
            else if (to < full) completed = false;
        }

        // Loop index and time inside that loop for a time over all loops.
        internal void Split(float time, out int loop, out float inLoop)
        {
            if (duration <= 0) { loop = 0; inLoop = 0; return; }
            loop = (int)Math.Floor(time / duration);
            inLoop = time - loop * duration;
            if (loops >= 0 && loop >= loops) { loop = loops - 1; inLoop = duration; }
        }

        // Time inside the loop as played (Yoyo plays odd loops backwards).
        internal float Played(int loop, float inLoop)
            => loopType == LoopType.Yoyo && (loop & 1) == 1 ? duration - inLoop : inLoop;

        internal bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        protected abstract void Startup();
        protected abstract void Render(float to);
    }

    public abstract class Tweener : Tween
    {
        /// <summary>
        /// The ease is fixed in this stub, unlike DOTween, where SetEase or DOTween.defaultEaseType
        /// can change it for one tween or for all of them.
        /// </summary>
        protected override void Render(float to)
        {
            float t = 1;
            if (duration > 0)
            {
                Split(to, out int loop, out float inLoop);
                t = Played(loop, inLoop) / duration;
            }
            Apply(t * (2 - t)); // DOTween's default ease, OutQuad
        }

        internal abstract void Apply(float easedT);
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        float lastInsertTime, played;
        int curLoop;

        internal Sequence() { }

        public Sequence Append(Tween t) => Insert(duration, t);

        public Sequence Join(Tween t) => Insert(lastInsertTime, t);

        public Sequence Insert(float atPosition, Tween t)
        {
            TweenManager.Remove(t);
            t.sequencedPosition = atPosition;
            lastInsertTime = atPosition;
            int i = children.Count;
            while (i > 0 && children[i - 1].sequencedPosition > atPosition) i--;
            children.Insert(i, t);
            duration = Math.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        protected override void Startup() { }

        protected override void Render(float to)
        {
            Split(to, out int loop, out float inLoop);
            while (curLoop < loop)
            {
                MoveTo(Played(curLoop, duration));
                curLoop++;
                if (loopType == LoopType.Restart) MoveTo(0);
            }
            curLoop = loop;
            MoveTo(Played(loop, inLoop));
        }

        // Renders the children whose spans the move from the current played time to p crosses,
        // in timeline order going forwards and in reverse order going backwards.
        void MoveTo(float p)
        {
            if (p >= played)
            {
                foreach (var c in children)
                    if (c.sequencedPosition <= p && c.sequencedPosition + c.FullDuration >= played)
                        c.Goto(p - c.sequencedPosition);
            }
            else
            {
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    var c = children[i];
                    if (c.sequencedPosition <= played && c.sequencedPosition + c.FullDuration >= p)
                        c.Goto(p - c.sequencedPosition);
                }
            }
            played = p;
        }
    }

    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static TweenManager()
        {
            EngineHost.AfterUpdate += Tick;
            EngineHost.ResetAll += Reset;
        }

        internal static void EnsureHooked() { }

        internal static void Add(Tween t) => tweens.Add(t);

        internal static void Remove(Tween t) => tweens.Remove(t);

        internal static TweenerCore<T1, T2, TOptions> Create<T1, T2, TOptions>(TweenPlugin<T1, T2, TOptions> plugin,
            DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, TOptions options, object target)
            where TOptions : struct
        {
            var t = new TweenerCore<T1, T2, TOptions>
            {
                plugin = plugin, getter = getter, setter = setter, endValue = endValue,
                duration = duration, plugOptions = options, target = target
            };
            Add(t);
            return t;
        }

        static void Reset()
        {
            tweens.Clear();
            DOTween.useSafeMode = true;
            DOTween.logBehaviour = LogBehaviour.Default;
        }

        static void Tick()
        {
            float dt = Time.deltaTime;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                // A destroyed target stops its tween here whether safe mode is on or off, unlike
                // DOTween, which handles targets becoming null only when safe mode is on.
                if (t.TargetDestroyed) { t.active = false; continue; }
                // Safe mode kills a failing tween with a warning; without it the error goes to the log as the engine logs it.
                try { t.Goto(t.position + dt); }
                catch (Exception e)
                {
                    if (!DOTween.useSafeMode) Debug.LogException(e);
                    else
                    {
                        t.active = false;
                        if (DOTween.logBehaviour != LogBehaviour.ErrorsOnly)
                            Debug.LogWarning("DOTween safe mode: a tween was killed after an error: " + e);
                    }
                }
                if (t.completed) t.active = false;
            }
            tweens.RemoveAll(t => !t.active);
        }
    }
}

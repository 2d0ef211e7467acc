// Stand-in for Demigiant's DOTween plug-in (DG.Tweening.Plugins): per-type interpolation for float, Vector3, Color and rotations, with their option structs.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }

    public struct VectorOptions { internal AxisConstraint axisConstraint; }

    public struct ColorOptions { internal bool alphaOnly; }

    public struct QuaternionOptions { }

    internal enum AxisConstraint { None, X, Y, Z }
}

namespace DG.Tweening.Plugins
{
    internal abstract class TweenPlugin<T1, T2, TOptions>
    {
        internal abstract T2 FromValue(T1 value);
        internal abstract T2 Add(T2 a, T2 b);
        internal abstract T2 Change(T2 start, T2 end, TOptions options);
        internal abstract T1 Evaluate(DOGetter<T1> getter, T2 start, T2 change, float t, TOptions options);
    }

    internal sealed class FloatPlugin : TweenPlugin<float, float, FloatOptions>
    {
        internal static readonly FloatPlugin Instance = new FloatPlugin();
        internal override float FromValue(float value) => value;
        internal override float Add(float a, float b) => a + b;
        internal override float Change(float start, float end, FloatOptions o) => end - start;
        internal override float Evaluate(DOGetter<float> getter, float start, float change, float t, FloatOptions o) => start + change * t;
    }

    // With an axis constraint only that component moves; the others keep the target's current value.
    internal sealed class VectorPlugin : TweenPlugin<Vector3, Vector3, VectorOptions>
    {
        internal static readonly VectorPlugin Instance = new VectorPlugin();
        internal override Vector3 FromValue(Vector3 value) => value;
        internal override Vector3 Add(Vector3 a, Vector3 b) => a + b;
        internal override Vector3 Change(Vector3 start, Vector3 end, VectorOptions o) => end - start;
        internal override Vector3 Evaluate(DOGetter<Vector3> getter, Vector3 start, Vector3 change, float t, VectorOptions o)
        {
            switch (o.axisConstraint)
            {
                case AxisConstraint.X: { var v = getter(); v.x = start.x + change.x * t; return v; }
                case AxisConstraint.Y: { var v = getter(); v.y = start.y + change.y * t; return v; }
                case AxisConstraint.Z: { var v = getter(); v.z = start.z + change.z * t; return v; }
                default: return start + change * t;
            }
        }
    }

    // alphaOnly (the fades) moves only the alpha and keeps the target's current RGB.
    internal sealed class ColorPlugin : TweenPlugin<Color, Color, ColorOptions>
    {
        internal static readonly ColorPlugin Instance = new ColorPlugin();
        internal override Color FromValue(Color value) => value;
        internal override Color Add(Color a, Color b) => a + b;
        internal override Color Change(Color start, Color end, ColorOptions o) => end - start;
        internal override Color Evaluate(DOGetter<Color> getter, Color start, Color change, float t, ColorOptions o)
        {
            if (!o.alphaOnly) return start + change * t;
            var c = getter();
            c.a = start.a + change.a * t;
            return c;
        }
    }

    // Rotation to euler angles; Fast takes the shortest way round on each axis.
    internal sealed class QuaternionPlugin : TweenPlugin<Quaternion, Vector3, QuaternionOptions>
    {
        internal static readonly QuaternionPlugin Instance = new QuaternionPlugin();
        internal override Vector3 FromValue(Quaternion value) => value.eulerAngles;
        internal override Vector3 Add(Vector3 a, Vector3 b) => a + b;
        internal override Vector3 Change(Vector3 start, Vector3 end, QuaternionOptions o)
            => new Vector3(Shortest(end.x - start.x), Shortest(end.y - start.y), Shortest(end.z - start.z));
        internal override Quaternion Evaluate(DOGetter<Quaternion> getter, Vector3 start, Vector3 change, float t, QuaternionOptions o)
            => Quaternion.Euler(start + change * t);

        static float Shortest(float d)
        {
            d %= 360f;
            if (d > 180f) d -= 360f;
            else if (d < -180f) d += 360f;
            return d;
        }
    }
}

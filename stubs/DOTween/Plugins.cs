// Stand-in for DOTween's plugin layer: the plugin base class that works out a tween's value at a
// time and sets it, the options interface, and the float and Vector3 plugins the shortcuts use
// (DOTween's default ease, out-quad).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
    public interface IPlugOptions
    {
    }

    public struct NoOptions : IPlugOptions
    {
    }
}

namespace DG.Tweening.Plugins.Core
{
    public abstract class ABSTweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct, IPlugOptions
    {
        /// <summary>The start value, from the tweened value as the tween starts.</summary>
        public abstract T2 ConvertToStartValue(TweenerCore<T1, T2, TPlugOptions> t, T1 value);

        /// <summary>Works out the value at elapsed seconds of duration and hands it to setter.</summary>
        public abstract void EvaluateAndApply(TPlugOptions options, Tween t, DOGetter<T1> getter, DOSetter<T1> setter,
            float elapsed, T2 startValue, T2 endValue, float duration);
    }
}

namespace DG.Tweening.Plugins
{
    using DG.Tweening.Plugins.Core;

    internal static class Ease
    {
        /// <summary>Out-quad: fast at first, slowing to the end; 0 at 0 and 1 at the duration.</summary>
        public static float OutQuad(float elapsed, float duration)
        {
            if (duration <= 0f)
            {
                return 1f;
            }
            float p = elapsed / duration;
            return p * (2f - p);
        }
    }

    internal sealed class FloatPlugin : ABSTweenPlugin<float, float, NoOptions>
    {
        public static readonly FloatPlugin Instance = new FloatPlugin();

        public override float ConvertToStartValue(TweenerCore<float, float, NoOptions> t, float value) => value;

        public override void EvaluateAndApply(NoOptions options, Tween t, DOGetter<float> getter, DOSetter<float> setter,
            float elapsed, float startValue, float endValue, float duration)
        {
            setter(startValue + (endValue - startValue) * Ease.OutQuad(elapsed, duration));
        }
    }

    internal sealed class Vector3Plugin : ABSTweenPlugin<Vector3, Vector3, NoOptions>
    {
        public static readonly Vector3Plugin Instance = new Vector3Plugin();

        public override Vector3 ConvertToStartValue(TweenerCore<Vector3, Vector3, NoOptions> t, Vector3 value) => value;

        public override void EvaluateAndApply(NoOptions options, Tween t, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
            float elapsed, Vector3 startValue, Vector3 endValue, float duration)
        {
            setter(startValue + (endValue - startValue) * Ease.OutQuad(elapsed, duration));
        }
    }
}

// Stand-in for DOTween Pro's spiral plugin (SpiralPlugin, SpiralOptions, SpiralMode), which
// src/DG/Tweening/DOTweenProShortcuts.cs tweens positions with. The tween's end value is the axis.
// The value turns about the axis through its start at speed revolutions a second; the radius grows
// by 1/frequency units a revolution (Expand), or grows for the first half and shrinks back to none
// at the end (ExpandThenContract); it moves along the axis to depth times the axis vector at the
// end; snapping rounds each coordinate to a whole number.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public enum SpiralMode
    {
        Expand,
        ExpandThenContract,
    }
}

namespace DG.Tweening.Plugins
{
    public struct SpiralOptions : IPlugOptions
    {
        public SpiralMode mode;
        public float speed;
        public float frequency;
        public float depth;
        public bool snapping;
    }

    public class SpiralPlugin : ABSTweenPlugin<Vector3, Vector3, SpiralOptions>
    {
        private static readonly SpiralPlugin s_instance = new SpiralPlugin();

        public static ABSTweenPlugin<Vector3, Vector3, SpiralOptions> Get()
        {
            return s_instance;
        }

        public override Vector3 ConvertToStartValue(TweenerCore<Vector3, Vector3, SpiralOptions> t, Vector3 value) => value;

        public override void EvaluateAndApply(SpiralOptions options, Tween t, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
            float elapsed, Vector3 startValue, Vector3 endValue, float duration)
        {
            Vector3 axis = endValue.normalized;
            Vector3 u = Vector3.Cross(axis, Math.Abs(axis.y) < 0.9f ? Vector3.up : Vector3.right).normalized;
            Vector3 v = Vector3.Cross(axis, u);

            float turns = options.speed * elapsed;
            float grown = options.mode == SpiralMode.Expand ? elapsed : Math.Min(elapsed, duration - elapsed);
            float radius = options.frequency > 0f ? options.speed * grown / options.frequency : 0f;
            float angle = turns * 2f * (float)Math.PI;
            float progress = duration > 0f ? elapsed / duration : 1f;

            Vector3 p = startValue + (u * (float)Math.Cos(angle) + v * (float)Math.Sin(angle)) * radius
                + endValue * (options.depth * progress);
            if (options.snapping)
            {
                p = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
            }
            setter(p);
        }
    }
}

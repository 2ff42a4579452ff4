using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Contains static extension shortcuts for better code typing in DOTween Pro.
    /// </summary>
    public static class DOTweenProShortcuts
    {
        /// <summary>
        /// Creating a plugin instance in the static constructor ensures the class is touched before
        /// any shortcut runs.
        /// </summary>
        static DOTweenProShortcuts()
        {
            // Initializes the plugin just to be sure I get no Unity warnings (many plugins are never accessed in their lifetime)
            var plg = new SpiralPlugin();
        }

        #region Spiral

        /// <summary>Tweens a Transform's localPosition in spirals around the given axis</summary>
        /// <param name="duration">The duration of the tween</param>
        /// <param name="axis">The axis along which the spirals advance. If left to default it will be Vector3.forward</param>
        /// <param name="mode">The type of spiral to use</param>
        /// <param name="speed">The rotation speed in revolutions/second
        /// (each spiral is a complete 360° rotation)</param>
        /// <param name="frequency">Defines how tight the spiral will be</param>
        /// <param name="depth">The offset along the advance axis, from start to finish.
        /// Can range from -1 to 1.
        /// Use a higher depth to ignore the set value and always reach the final destination</param>
        /// <param name="snapping">If TRUE, values will be returned as whole numbers, resulting in ping-pong/incremental/snapped tweens.</param>
        public static Tweener DOSpiral(this Transform target, float duration,
            Vector3? axis = null, SpiralMode mode = SpiralMode.Expand,
            float speed = 1, float frequency = 10, float depth = 0, bool snapping = false)
        {
            // Speed is revolutions per second, so zero would leave the object still; an
            // almost-zero speed falls back to one revolution per second.
            if (Mathf.Approximately(speed, 0)) speed = 1;
            // A zero axis has no direction to advance along, so both a missing axis and
            // Vector3.zero become Vector3.forward.
            if (axis == null || axis == Vector3.zero) axis = Vector3.forward;

            // The axis is passed as the tween's end value, so the plugin reads it as the spiral
            // direction rather than a destination. The getter and setter work on localPosition, so
            // the spiral is relative to the parent.
            TweenerCore<Vector3, Vector3, SpiralOptions> t = DOTween.To<Vector3, Vector3, SpiralOptions>(SpiralPlugin.Get(), () => target.localPosition, x => target.localPosition = x,
                axis.Value, duration)
                .SetTarget(target);
            // Options are set after To() returns; the plugin reads them once the tween starts, so
            // values written here in the same frame still apply.
            t.plugOptions.mode = mode;
            t.plugOptions.speed = speed;
            t.plugOptions.frequency = frequency;
            t.plugOptions.depth = depth;
            t.plugOptions.snapping = snapping;
            return t;
        }

        /// <summary>Tweens a Rigidbody's position in spirals around the given axis</summary>
        /// <param name="duration">The duration of the tween</param>
        /// <param name="axis">The axis along which the spirals advance. If left to default it will be Vector3.forward</param>
        /// <param name="mode">The type of spiral to use</param>
        /// <param name="speed">The rotation speed in revolutions/second
        /// (each spiral is a complete 360° rotation)</param>
        /// <param name="frequency">Defines how tight the spiral will be</param>
        /// <param name="depth">The offset along the advance axis, from start to finish.
        /// Can range from -1 to 1.
        /// Use a higher depth to ignore the set value and always reach the final destination</param>
        /// <param name="snapping">If TRUE, values will be returned as whole numbers, resulting in ping-pong/incremental/snapped tweens.</param>
        public static Tweener DOSpiral(this Rigidbody target, float duration,
            Vector3? axis = null, SpiralMode mode = SpiralMode.Expand,
            float speed = 1, float frequency = 10, float depth = 0, bool snapping = false)
        {
            if (Mathf.Approximately(speed, 0)) speed = 1;
            if (axis == null || axis == Vector3.zero) axis = Vector3.forward;

            // MovePosition is the setter so the body moves through physics with interpolation,
            // instead of being teleported by writing position.
            TweenerCore<Vector3, Vector3, SpiralOptions> t = DOTween.To<Vector3, Vector3, SpiralOptions>(SpiralPlugin.Get(), () => target.position, target.MovePosition,
                axis.Value, duration)
                .SetTarget(target);
            // Same option order and defaults as the Transform overload; keep the two in step when
            // changing either one.
            t.plugOptions.mode = mode;
            t.plugOptions.speed = speed;
            t.plugOptions.frequency = frequency;
            t.plugOptions.depth = depth;
            t.plugOptions.snapping = snapping;
            return t;
        }

        #endregion
    }
}

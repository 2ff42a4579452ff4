// Stand-in for DOTween's shortcuts the game calls: Transform.DOScale (ShortcutExtensions) and
// Slider.DOValue (the UI module), each a tween on the player loop targeting its component.
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Tweens the local scale to endValue on every axis.</summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.To<Vector3, Vector3, NoOptions>(Vector3Plugin.Instance, () => target.localScale, x => target.localScale = x,
                new Vector3(endValue, endValue, endValue), duration).SetTarget(target);
        }
    }

    public static class DOTweenModuleUI
    {
        /// <summary>Tweens the slider's value; with snapping it moves in whole numbers.</summary>
        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To<float, float, NoOptions>(FloatPlugin.Instance, () => target.value,
                x => target.value = snapping ? Mathf.Round(x) : x, endValue, duration).SetTarget(target);
        }
    }
}

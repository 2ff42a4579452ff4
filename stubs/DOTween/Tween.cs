// Stand-in for DOTween's tween core: Tween, Tweener and TweenerCore, DOTween.To with a plugin,
// SetTarget and onComplete. Live tweens advance with Time.deltaTime in the Update of a hidden
// MonoBehaviour made on first use (and made again if a scene reset destroyed it). A tween reads
// its start value on its first update, applies its value each update, and at its duration applies
// the end, calls onComplete and is dropped. A tween whose Unity target was destroyed is dropped.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public object target;
        public TweenCallback onComplete;

        internal float duration;
        internal float elapsed;
        internal bool started;

        internal abstract void Startup();

        internal abstract void Apply();

        /// <summary>Advances by dt; false once the tween is over.</summary>
        internal bool Advance(float dt)
        {
            if (target is UnityEngine.Object o && o == null)
            {
                return false;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed = Math.Min(elapsed + dt, duration);
            Apply();
            if (elapsed < duration)
            {
                return true;
            }
            onComplete?.Invoke();
            return false;
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public static class DOTween
    {
        private static readonly List<Tween> s_tweens = new List<Tween>();
        private static DOTweenComponent s_runner;

        public static TweenerCore<T1, T2, TPlugOptions> To<T1, T2, TPlugOptions>(ABSTweenPlugin<T1, T2, TPlugOptions> plugin,
            DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration) where TPlugOptions : struct, IPlugOptions
        {
            var t = new TweenerCore<T1, T2, TPlugOptions>(plugin, getter, setter, endValue, Math.Max(0f, duration));
            if (s_runner == null)
            {
                // A reset scene took the runner and the tweens it ran.
                s_tweens.Clear();
                var go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_runner = go.AddComponent<DOTweenComponent>();
            }
            s_tweens.Add(t);
            return t;
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in s_tweens.ToArray())
            {
                bool live;
                try
                {
                    live = t.Advance(dt);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    live = false;
                }
                if (!live)
                {
                    s_tweens.Remove(t);
                }
            }
        }
    }

    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A tween of a T1 value, with T2 start and end values, run by its plugin.</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct, IPlugOptions
    {
        public T2 startValue;
        public T2 endValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;

        private readonly ABSTweenPlugin<T1, T2, TPlugOptions> m_plugin;

        internal TweenerCore(ABSTweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration)
        {
            m_plugin = plugin;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override void Startup()
        {
            startValue = m_plugin.ConvertToStartValue(this, getter());
        }

        internal override void Apply()
        {
            m_plugin.EvaluateAndApply(plugOptions, this, getter, setter, elapsed, startValue, endValue, duration);
        }
    }
}

// Stand-in for the DOTween package (not its code): a linear tween of a float, ticked each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Moves a value from where it stands at the first tick to its end over the duration, on scaled
    /// time, or on unscaled time after SetUpdate(true).
    /// </summary>
    public class Tween
    {
        internal Func<float> getter;
        internal Action<float> setter;
        internal float start, end, duration, elapsed;
        internal bool started, independentUpdate;

        /// <summary>
        /// Returns false once the tween has reached its end.
        /// </summary>
        internal bool Tick()
        {
            if (!started) start = getter();
            started = true;
            elapsed += independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
            setter(start + (end - start) * t);
            return t < 1;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> running = new List<Tween>();

        static DOTween()
        {
            Engine.frameUpdated += () => running.RemoveAll(t => !t.Tick());
            Engine.restarted += running.Clear;
        }

        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            var tween = new Tween { getter = getter, setter = setter, end = endValue, duration = duration };
            running.Add(tween);
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween.independentUpdate = isIndependentUpdate;
            return tween;
        }
    }
}

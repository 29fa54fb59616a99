// Stand-in for DOTween (DG.Tweening): DOPunchScale shakes the scale for `duration` of scaled game time
// (through EngineLoop), puts it back and then runs the OnComplete callback.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal TweenCallback onComplete;
        internal float duration, elapsed;
        internal bool done;
        internal abstract bool Alive { get; }
        internal abstract void Apply(float t, bool end);

        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;
        internal void Begin()
        {
            if (!hooked) { hooked = true; EngineLoop.tick += Tick; }
            running.Add(this);
        }
        static void Tick()
        {
            foreach (var t in running.ToArray())
            {
                if (!t.Alive) { t.done = true; continue; }
                t.elapsed += Time.deltaTime;
                bool end = t.elapsed >= t.duration;
                t.Apply(Math.Min(1f, t.duration <= 0 ? 1f : t.elapsed / t.duration), end);
                if (!end) continue;
                t.done = true;
                try { t.onComplete?.Invoke(); } catch (Exception e) { EngineLoop.Report(e); }
            }
            running.RemoveAll(t => t.done);
        }
        /// <summary>
        /// Kill(true) only runs the OnComplete callback here and leaves the scale where it is,
        /// while DOTween first completes the tween and sets its end value.
        /// </summary>
        public void Kill(bool complete = false) { done = true; if (complete) onComplete?.Invoke(); }
    }

    public abstract class Tweener : Tween { }

    sealed class PunchScale : Tweener
    {
        internal Transform target; internal Vector3 start, punch; internal int vibrato; internal float elasticity;
        internal override bool Alive => target;
        internal override void Apply(float t, bool end)
        {
            if (end) { target.localScale = start; return; }
            float wave = (float)Math.Sin(t * Math.PI * Math.Max(1, vibrato)) * (1f - t * Mathf.Clamp01(elasticity));
            target.localScale = start + punch * wave;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            var t = new PunchScale { target = target, start = target.localScale, punch = punch, vibrato = vibrato, elasticity = elasticity, duration = duration };
            t.Begin();
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}

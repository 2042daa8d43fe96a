// Stand-in for DOTween's core (DG.Tweening): DOTween (ticked by the engine's ManualUpdate), Tween, Tweener, TweenCallback, Ease.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub has only these seventeen eases, while DOTween's Ease also has Back, Elastic,
    /// Bounce, Expo, Circ, Flash and other curves.
    /// </summary>
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint
    }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool started, killed;

        // Reads start values on the first tick, then applies the eased progress (0..1).
        internal abstract void Startup();
        internal abstract void Apply(float eased, float linear);

        internal bool TargetGone { get { return target == null; } }

        public void Kill() { killed = true; }
        public bool IsActive() { return !killed; }
    }

    public class Tweener : Tween
    {
        private readonly Action startup;
        private readonly Action<float, float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float, float> apply)
        {
            this.target = target; this.duration = duration; this.startup = startup; this.apply = apply;
        }

        internal override void Startup() { startup?.Invoke(); }
        internal override void Apply(float eased, float linear) { apply(eased, linear); }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T t) where T : Tween { tweens.Add(t); return t; }

        // Called by the engine after Update each frame: advances every live tween by the scaled frame time,
        // completes the finished ones (OnComplete) and drops those whose target was destroyed.
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (t.TargetGone) { t.killed = true; continue; }
                // unscaledDeltaTime is ignored and every tween advances by deltaTime alone, so a
                // time scale of zero freezes them all, whereas DOTween runs tweens set with
                // SetUpdate(true) on unscaled time.
                t.elapsed += deltaTime;
                if (t.elapsed < 0f) continue;  // still in its delay
                if (!t.started) { t.started = true; t.Startup(); }
                float linear = t.duration <= 0f ? 1f : Math.Min(1f, t.elapsed / t.duration);
                t.Apply(Evaluate(t.ease, linear), linear);
                if (linear >= 1f)
                {
                    t.killed = true;
                    if (t.onComplete != null)
                    {
                        try { t.onComplete(); }
                        catch (Exception e) { UnityEngine.Debug.LogError("DOTween OnComplete callback error: " + e); }
                    }
                }
            }
            tweens.RemoveAll(t => t.killed);
        }

        public static float Evaluate(Ease ease, float x)
        {
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InSine: return 1f - (float)Math.Cos(x * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * x) - 1f) / 2f;
                case Ease.InQuad: return x * x;
                case Ease.InOutQuad: return x < 0.5f ? 2f * x * x : 1f - (float)Math.Pow(-2 * x + 2, 2) / 2f;
                case Ease.InCubic: return x * x * x;
                case Ease.OutCubic: return 1f - (float)Math.Pow(1 - x, 3);
                case Ease.InOutCubic: return x < 0.5f ? 4f * x * x * x : 1f - (float)Math.Pow(-2 * x + 2, 3) / 2f;
                case Ease.InQuart: return x * x * x * x;
                case Ease.OutQuart: return 1f - (float)Math.Pow(1 - x, 4);
                case Ease.InOutQuart: return x < 0.5f ? 8f * x * x * x * x : 1f - (float)Math.Pow(-2 * x + 2, 4) / 2f;
                case Ease.InQuint: return x * x * x * x * x;
                case Ease.OutQuint: return 1f - (float)Math.Pow(1 - x, 5);
                case Ease.InOutQuint: return x < 0.5f ? 16f * x * x * x * x * x : 1f - (float)Math.Pow(-2 * x + 2, 5) / 2f;
                default: return 1f - (1f - x) * (1f - x); // OutQuad, DOTween's default
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
    }
}

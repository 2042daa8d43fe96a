// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions on Transform, DOTweenModuleUI on UI graphics):
// each creates a tween that really moves the value over its duration.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
        internal static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
        private static Vector3 Snap(Vector3 v, bool snapping) { return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v; }
        private static float Snap(float v, bool snapping) { return snapping ? Mathf.Round(v) : v; }
        private static readonly System.Random shakeRandom = new System.Random(0);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration, () => from = target.position,
                (e, l) => target.position = Snap(Lerp(from, endValue, e), snapping)));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return DOTween.Add(new Tweener(target, duration, () => from = target.position.x,
                (e, l) => { Vector3 p = target.position; target.position = new Vector3(Snap(Lerp(from, endValue, e), snapping), p.y, p.z); }));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return DOTween.Add(new Tweener(target, duration, () => from = target.position.y,
                (e, l) => { Vector3 p = target.position; target.position = new Vector3(p.x, Snap(Lerp(from, endValue, e), snapping), p.z); }));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return DOTween.Add(new Tweener(target, duration, () => from = target.localPosition.y,
                (e, l) => { Vector3 p = target.localPosition; target.localPosition = new Vector3(p.x, Snap(Lerp(from, endValue, e), snapping), p.z); }));
        }

        // Moves by byValue relative to wherever the target is, adding only this tween's own step each tick.
        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            Vector3 applied = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration, null, (e, l) =>
            {
                Vector3 now = Snap(Lerp(Vector3.zero, byValue, e), snapping);
                Vector3 p = target.position;
                target.position = new Vector3(p.x + now.x - applied.x, p.y + now.y - applied.y, p.z + now.z - applied.z);
                applied = now;
            }));
        }

        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration, () => from = target.position,
                (e, l) => target.position = Snap(JumpPoint(from, endValue, jumpPower, numJumps, l), snapping)));
        }

        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration, () => from = target.localPosition,
                (e, l) => target.localPosition = Snap(JumpPoint(from, endValue, jumpPower, numJumps, l), snapping)));
        }

        // Straight line from start to end plus numJumps arcs of height jumpPower.
        private static Vector3 JumpPoint(Vector3 from, Vector3 to, float power, int jumps, float t)
        {
            Vector3 p = Lerp(from, to, t);
            float f = t * Math.Max(1, jumps);
            f -= (float)Math.Floor(f);
            if (t >= 1f) f = 0f;
            return new Vector3(p.x, p.y + power * 4f * f * (1f - f), p.z);
        }

        // Shakes localPosition around its start, vibrato times a second, the strength fading out if asked; ends at the start.
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector3 from = Vector3.zero;
            // The randomness argument is never read: each offset is an independent uniform value
            // in [-strength, strength] per axis from the seeded generator, while DOTween uses
            // randomness, in degrees from 0 to 180, to vary the shake direction.
            int n = Math.Max(1, (int)(vibrato * duration));
            var points = new Vector3[n + 1];
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                from = target.localPosition;
                for (int i = 0; i < n; i++)
                {
                    float k = fadeOut ? 1f - (float)i / n : 1f;
                    points[i] = new Vector3(strength.x * k * (float)(shakeRandom.NextDouble() * 2 - 1),
                                            strength.y * k * (float)(shakeRandom.NextDouble() * 2 - 1),
                                            strength.z * k * (float)(shakeRandom.NextDouble() * 2 - 1));
                }
                points[n] = Vector3.zero;
            }, (e, l) =>
            {
                float x = l * n;
                int i = Math.Min(n - 1, (int)x);
                Vector3 o = l >= 1f ? Vector3.zero : Lerp(points[i], points[i + 1], x - i);
                target.localPosition = Snap(new Vector3(from.x + o.x, from.y + o.y, from.z + o.z), snapping);
            }) { ease = Ease.Linear });
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = Color.white;
            return DOTween.Add(new Tweener(target, duration, () => from = target.color,
                (e, l) => target.color = new Color(ShortcutExtensions.Lerp(from.r, endValue.r, e), ShortcutExtensions.Lerp(from.g, endValue.g, e),
                                                   ShortcutExtensions.Lerp(from.b, endValue.b, e), ShortcutExtensions.Lerp(from.a, endValue.a, e))));
        }
    }
}

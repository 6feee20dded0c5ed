// Replacement for DOTween's shortcut tweens on Transform (DOJump, DOShakePosition) and UI Image (DOFade).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Moves the position to endValue in a straight line, adding numJumps arcs of jumpPower height.
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            int jumps = Math.Max(1, numJumps);
            Vector3 start = new Vector3(0f, 0f, 0f);
            Tweener jump = new Tweener(target, duration,
                () => { start = target.position; },
                p =>
                {
                    float f = p * jumps - (float)Math.Floor(p * jumps);
                    float arc = p >= 1f ? 0f : jumpPower * 4f * f * (1f - f);
                    Vector3 v = new Vector3(
                        start.x + (endValue.x - start.x) * p,
                        start.y + (endValue.y - start.y) * p + arc,
                        start.z + (endValue.z - start.z) * p);
                    target.position = snapping ? Snap(v) : v;
                });
            Sequence s = DOTween.Sequence();
            s.Append(jump);
            return s;
        }

        // Shakes the local position in the XY plane through vibrato points a second, ending where it began.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            int count = Math.Max(2, (int)(vibrato * duration));
            Vector3[] offsets = new Vector3[count];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 0; i < count - 1; i++)
            {
                float size = fadeOut ? strength * (count - 1 - i) / (count - 1) : strength;
                float rad = angle * (float)Math.PI / 180f;
                offsets[i] = new Vector3((float)Math.Cos(rad) * size, (float)Math.Sin(rad) * size, 0f);
                // Each step turns back roughly the other way.
                angle = angle - 180f + UnityEngine.Random.Range(-randomness, randomness);
            }
            offsets[count - 1] = new Vector3(0f, 0f, 0f);

            Vector3 start = new Vector3(0f, 0f, 0f);
            Tweener t = new Tweener(target, duration,
                () => { start = target.localPosition; },
                p =>
                {
                    float pos = p * count;
                    int k = Math.Min(count - 1, (int)pos);
                    float f = pos - k;
                    Vector3 from = k == 0 ? new Vector3(0f, 0f, 0f) : offsets[k - 1];
                    Vector3 to = p >= 1f ? new Vector3(0f, 0f, 0f) : offsets[k];
                    Vector3 v = start + new Vector3(
                        from.x + (to.x - from.x) * f,
                        from.y + (to.y - from.y) * f,
                        from.z + (to.z - from.z) * f);
                    target.localPosition = snapping ? Snap(v) : v;
                });
            DOTween.Add(t);
            return t;
        }

        // Fades the image's alpha to endValue.
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float start = 0f;
            Tweener t = new Tweener(target, duration,
                () => { start = target.color.a; },
                p =>
                {
                    Color c = target.color;
                    // In this stub the alpha moves at a steady rate from start to endValue, while
                    // DOTween by default eases tweens with OutQuad.
                    c.a = start + (endValue - start) * p;
                    target.color = c;
                });
            DOTween.Add(t);
            return t;
        }

        static Vector3 Snap(Vector3 v)
        {
            return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
        }
    }
}

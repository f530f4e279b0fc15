// Stand-in for the DOTween tween library's shortcut extensions (DG.Tweening): the DO... methods on
// engine and UI components that the game calls, and DOKill.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float L(float a, float b, float k) => k >= 1 ? b : k <= 0 ? a : a + (b - a) * k;
        static Vector3 L(Vector3 a, Vector3 b, float k) => new Vector3(L(a.x, b.x, k), L(a.y, b.y, k), L(a.z, b.z, k));
        static Color L(Color a, Color b, float k) => new Color(L(a.r, b.r, k), L(a.g, b.g, k), L(a.b, b.b, k), L(a.a, b.a, k));
        static Tweener To(object target, float duration, Func<Action<float>> begin) => new Tweener(target, duration, begin);

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            To(t, duration, () => { var s = t.localScale; var e = Vector3.one * endValue; return k => t.localScale = L(s, e, k); });

        public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
            To(t, duration, () => { float s = t.localScale.x; return k => { var v = t.localScale; v.x = L(s, endValue, k); t.localScale = v; }; });

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
            To(t, duration, () => { float s = t.localPosition.y; return k => { var v = t.localPosition; v.y = L(s, endValue, k); t.localPosition = v; }; });

        /// <summary>Shakes localPosition: about vibrato moves a second, each turning by 180° ± randomness,
        /// shrinking to nothing when fadeOut; ends exactly at the start position.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato,
            float randomness, bool snapping = false, bool fadeOut = true)
        {
            // Unlike DOTween, where strength, vibrato and randomness are optional (defaults 1, 10
            // and 90), this stub requires all three to be passed.
            int n = Math.Max(2, (int)Math.Round(vibrato * duration));
            var pts = new Vector3[n + 1];
            float ang = UnityEngine.Random.Range(0f, 360f);
            for (int i = 1; i < n; i++)
            {
                float m = strength * (fadeOut ? 1 - (float)i / n : 1);
                ang += 180 + UnityEngine.Random.Range(-randomness, randomness);
                double r = ang * Math.PI / 180;
                pts[i] = new Vector3((float)Math.Cos(r) * m, (float)Math.Sin(r) * m, 0);
            }
            return To(t, duration, () =>
            {
                var s = t.localPosition;
                return k =>
                {
                    float x = k * n;
                    int i = Math.Min((int)x, n - 1);
                    var p = s + L(pts[i], pts[i + 1], x - i);
                    if (snapping) p = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z));
                    t.localPosition = p;
                };
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOFade(this CanvasGroup c, float endValue, float duration) =>
            To(c, duration, () => { float s = c.alpha; return k => c.alpha = L(s, endValue, k); });

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) =>
            To(r, duration, () => { float s = r.color.a; return k => { var c = r.color; c.a = L(s, endValue, k); r.color = c; }; });

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) =>
            To(r, duration, () => { var s = r.color; return k => r.color = L(s, endValue, k); });

        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            To(g, duration, () => { float s = g.color.a; return k => { var c = g.color; c.a = L(s, endValue, k); g.color = c; }; });

        public static Tweener DOFillAmount(this Image i, float endValue, float duration) =>
            To(i, duration, () => { float s = i.fillAmount; return k => i.fillAmount = L(s, endValue, k); });

        public static Tweener DOFade(this AudioSource a, float endValue, float duration) =>
            To(a, duration, () => { float s = a.volume; return k => a.volume = L(s, endValue, k); });

        /// <summary>Kills the tweens whose target is this component (a sequence holding one runs on); returns how many.</summary>
        public static int DOKill(this Component c) => DOTween.Kill(c);
    }
}

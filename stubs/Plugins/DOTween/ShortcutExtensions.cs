// Stand-in for DOTween's shortcut extensions on Transform, Material and Image.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                Vector3 start = target.localScale, end = new Vector3(endValue, endValue, endValue);
                return t => target.localScale = start + (end - start) * t;
            }));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                Vector3 start = target.localPosition;
                return t => target.localPosition = start + (endValue - start) * t;
            }));
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                Color start = target.color;
                return t => target.color = Lerp(start, endValue, t);
            }));
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                float start = target.GetFloat(property);
                return t => target.SetFloat(property, start + (endValue - start) * t);
            }));
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                Color start = target.color;
                return t => target.color = Lerp(start, endValue, t);
            }));
        }

        public static int DOComplete(this Component target) { return DOTween.Complete(target); }
        public static int DOComplete(this Material target) { return DOTween.Complete(target); }
        public static int DOKill(this Component target) { return DOTween.Kill(target); }
        public static int DOKill(this Material target) { return DOTween.Kill(target); }

        static Color Lerp(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }
}

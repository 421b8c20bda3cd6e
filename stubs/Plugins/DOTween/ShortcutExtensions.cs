// Stand-in for DOTween's shortcut extensions on Transform, Material and Image.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration, Vector3.Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, v => target.color = v, endValue, duration, Color.Lerp);
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return DOTween.To(target, () => target.GetFloat(property), v => target.SetFloat(property, v), endValue, duration, Mathf.Lerp);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, v => target.color = v, endValue, duration, Color.Lerp);
        }

        /// <summary>
        /// Returns nothing and takes no flag here, unlike DOTween, whose DOComplete and DOKill
        /// return the number of tweens affected.
        /// </summary>
        public static void DOComplete(this Object target) { DOTween.Complete(target); }
        public static void DOKill(this Component target) { DOTween.Kill(target); }
    }
}

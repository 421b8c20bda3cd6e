// Stand-in for DOTween's static class: keeps the running tweens and starts their hidden updater.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static DOTweenComponent updater;

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return To(null, getter, setter, endValue, duration, Mathf.Lerp);
        }

        // A tween of target's value from what getter gives when it starts to endValue.
        internal static Tweener To<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            if (updater == null)
            {
                tweens.Clear();   // the host destroyed everything: old tweens are gone
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<DOTweenComponent>();
            }
            Tweener tween = new Tweener(target, duration, () =>
            {
                T start = getter();
                return t => setter(lerp(start, endValue, t));
            });
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray()) tween.Step(deltaTime);
            tweens.RemoveAll(t => t.killed);
        }

        internal static void Complete(object target)
        {
            foreach (Tweener tween in tweens.ToArray())
                if (tween.target == target) tween.Complete();
        }

        internal static void Kill(object target)
        {
            foreach (Tweener tween in tweens)
                if (tween.target == target) tween.killed = true;
        }
    }
}

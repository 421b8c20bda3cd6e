// Stand-in for DOTween's static class: keeps the running tweens and starts their hidden updater.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static DOTweenComponent updater;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new Tweener(null, duration, () =>
            {
                float start = getter();
                return t => setter(start + (endValue - start) * t);
            }));
        }

        internal static Tweener Add(Tweener tween)
        {
            if (updater == null)
            {
                tweens.Clear();   // the host destroyed everything: old tweens are gone
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray()) tween.Step(deltaTime);
            tweens.RemoveAll(t => t.killed);
        }

        internal static int Complete(object target)
        {
            int n = 0;
            foreach (Tweener tween in tweens.ToArray())
                if (tween.target == target && !tween.killed) { tween.Complete(); n++; }
            return n;
        }

        internal static int Kill(object target)
        {
            int n = 0;
            foreach (Tweener tween in tweens)
                if (tween.target == target && !tween.killed) { tween.killed = true; n++; }
            return n;
        }
    }
}

// Stand-in for DOTween's Tweener: interpolates one value over frame time, with ease, delay, loops and auto-kill.
using System;

namespace DG.Tweening
{
    public class Tweener
    {
        internal readonly object target;
        readonly float duration;
        readonly Func<Action<float>> setup;   // captures the start value when the tween starts, returns apply(easedPosition)
        Action<float> apply;
        Ease ease = Ease.OutQuad;
        float delay, elapsed;
        int loops = 1, loopsDone;
        bool autoKill = true, playing = true;
        Action onComplete;
        internal bool killed;

        internal Tweener(object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        /// <summary>
        /// Only restart loops here; DOTween's SetLoops also takes a LoopType such as Yoyo.
        /// </summary>
        public Tweener SetLoops(int loops) { this.loops = loops; return this; }   // -1 = forever, restarting each loop
        public Tweener SetAutoKill(bool autoKillOnCompletion) { autoKill = autoKillOnCompletion; return this; }
        public Tweener OnComplete(Action action) { onComplete = action; return this; }

        public bool IsPlaying() { return playing && !killed; }
        /// <summary>
        /// Nothing here resumes a paused tween, unlike DOTween, whose Play resumes it.
        /// </summary>
        public void Pause() { playing = false; }
        public void Kill() { killed = true; }

        // Jumps to the end and fires OnComplete; no effect on infinite loops (as DOTween).
        internal void Complete()
        {
            if (killed || loops < 0) return;
            if (apply == null) apply = setup();
            apply(1f);
            Finish();
        }

        internal void Step(float dt)
        {
            if (killed) return;
            UnityEngine.Object o = target as UnityEngine.Object;
            if (!ReferenceEquals(o, null) && o == null) { killed = true; return; }   // target destroyed
            if (!playing) return;
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return;
                dt = -delay;
                delay = 0;
            }
            if (apply == null) apply = setup();
            elapsed += dt;
            if (elapsed >= duration)
            {
                if (loops >= 0 && ++loopsDone >= loops)
                {
                    apply(1f);
                    Finish();
                    return;
                }
                elapsed = duration > 0 ? elapsed % duration : 0;
            }
            apply(duration > 0 ? Eval(elapsed / duration) : 1f);
        }

        void Finish()
        {
            playing = false;
            if (autoKill) killed = true;
            if (onComplete != null) onComplete();
        }

        float Eval(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1; return t * t * t + 1;
                default: return t * (2 - t);
            }
        }
    }
}

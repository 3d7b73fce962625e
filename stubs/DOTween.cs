// Stand-in for DOTween (DG.Tweening): a small working replacement. Tweens interpolate over the game clock,
// updated once a frame by UnityEngine.Engine, with their eases, loops and callbacks; only the calls the game makes.
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public enum Ease { OutQuad, OutBack, InBack, InOutSine }

    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();
        private readonly float duration;
        private readonly Func<Action<float>> begin;
        private Action<float> apply;
        private Ease ease = Ease.OutQuad;
        private int loops = 1;
        private LoopType loopType;
        private float elapsed;
        internal bool killed;
        private TweenCallback onStart, onUpdate, onComplete;

        /// <summary>begin reads the start value at the first update and gives the setter for a progress from 0 to 1.</summary>
        internal Tweener(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
            tweens.Add(this);
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        /// <summary>There is no time scale here, so independent update changes nothing.</summary>
        public Tweener SetUpdate(bool isIndependentUpdate) => this;
        public Tweener OnStart(TweenCallback action) { onStart = action; return this; }
        public Tweener OnUpdate(TweenCallback action) { onUpdate = action; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        internal static void Step(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray()) if (!tween.killed) tween.Update(deltaTime);
            tweens.RemoveAll(tween => tween.killed);
        }

        private void Update(float deltaTime)
        {
            if (apply == null)
            {
                apply = begin();
                onStart?.Invoke();
            }
            elapsed += deltaTime;
            bool done = loops >= 0 && elapsed >= duration * loops;
            float cycles = duration <= 0 ? 1 : (done ? loops : elapsed / duration);
            int cycle = (int)cycles;
            float progress = cycles - cycle;
            if (cycle > 0 && progress == 0) { cycle--; progress = 1; }
            if (loopType == LoopType.Yoyo && cycle % 2 == 1) progress = 1 - progress;
            apply(Evaluate(progress));
            onUpdate?.Invoke();
            if (done)
            {
                killed = true;
                onComplete?.Invoke();
            }
        }

        private float Evaluate(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.OutBack: return 1 + (s + 1) * Mathf.Pow(t - 1, 3) + s * Mathf.Pow(t - 1, 2);
                case Ease.InBack: return (s + 1) * t * t * t - s * t * t;
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public static class DOTween
    {
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            new Tweener(duration, () => { float start = getter(); return p => setter(start + (endValue - start) * p); });
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(duration, () => { Vector3 start = target.localScale; return p => target.localScale = start + (endValue - start) * p; });

        /// <summary>
        /// Euler angles are interpolated in a straight line here, so a turn from 350 to 10 goes
        /// back through 180. DOTween's default rotate mode takes the shortest way instead.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(duration, () => { Vector3 start = target.localEulerAngles; return p => target.localEulerAngles = start + (endValue - start) * p; });

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            new Tweener(duration, () =>
            {
                float start = target.localPosition.x;
                return p => target.localPosition = new Vector3(start + (endValue - start) * p, target.localPosition.y, target.localPosition.z);
            });

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) =>
            new Tweener(duration, () => { Vector2 start = target.anchoredPosition; return p => target.anchoredPosition = start + (endValue - start) * p; });

        /// <summary>Random offsets within the strength, fading out, and back at the start when done.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength) =>
            new Tweener(duration, () =>
            {
                Vector3 start = target.localPosition;
                return p => target.localPosition = start + new Vector3(
                    Random.Range(-1f, 1f) * strength.x, Random.Range(-1f, 1f) * strength.y, Random.Range(-1f, 1f) * strength.z) * (1 - p);
            });

        /// <summary>Does nothing on a tween never made.</summary>
        public static void Kill(this Tweener tween)
        {
            if (tween != null) tween.killed = true;
        }
    }
}

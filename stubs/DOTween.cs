// Stand-in for DOTween (DG.Tweening): the tweens that the scripts start, moved on each frame by the
// player loop of UnityEngine.cs. A tween takes its start value when its delay ends.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, Linear }

    public class Tweener
    {
        internal static List<Tweener> running = new List<Tweener>();
        internal object target;
        float delay, duration, elapsed;
        Func<Action<float>> begin;
        Action<float> apply;
        TweenCallback complete;
        bool linear;

        internal Tweener(object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            running.Add(this);
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        /// <summary>
        /// isIndependentUpdate is ignored here; in DOTween, true makes the tween run on unscaled
        /// time, while in this stub every tween moves on the player loop's fixed frames.
        /// </summary>
        public Tweener SetUpdate(bool isIndependentUpdate) => this;

        public Tweener SetEase(Ease ease)
        {
            linear = ease == Ease.Linear;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            complete = action;
            return this;
        }

        internal void Step(float dt)
        {
            elapsed += dt;
            if (elapsed < delay)
                return;
            apply = apply ?? begin();
            float t = Math.Min(1, (elapsed - delay) / duration);
            apply(linear ? t : t * (2 - t));
            if (t < 1)
                return;
            running.Remove(this);
            complete?.Invoke();
        }

        internal static void StepAll(float dt)
        {
            foreach (Tweener t in running.ToArray())
                if (running.Contains(t))
                    t.Step(dt);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () => { Vector3 from = t.position; return p => t.position = from + (endValue - from) * p; });

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            new Tweener(t, duration, () => { float from = t.position.y; return p => t.position = new Vector3(t.position.x, from + (endValue - from) * p, t.position.z); });

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            new Tweener(t, duration, () => { float from = t.localPosition.x; return p => t.localPosition.x = from + (endValue - from) * p; });

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () => { Vector3 from = t.localScale; return p => t.localScale = from + (endValue - from) * p; });

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) =>
            new Tweener(g, duration, () => { float from = g.alpha; return p => g.alpha = from + (endValue - from) * p; });

        // With complete, the target's tweens jump to their end and complete; without, they just stop.
        public static void DOKill(this Transform t, bool complete)
        {
            foreach (Tweener tween in Tweener.running.FindAll(x => x.target == t))
            {
                if (complete)
                    tween.Step(float.PositiveInfinity);
                else
                    Tweener.running.Remove(tween);
            }
        }
    }
}

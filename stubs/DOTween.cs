// Stand-in for DOTween (DG.Tweening): only the members the game's scripts call. A tween takes
// its start value once its delay is over, moves to the end value over its duration frame by
// frame with its ease, then calls OnComplete. Tweens of a destroyed object are dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only four eases exist in this stub; DOTween itself defines many more, such as OutQuad.
    /// </summary>
    public enum Ease
    {
        Linear,
        InBack,
        OutBack,
        InOutBack
    }

    public class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal float elapsed;
        /// <summary>
        /// Tweens here ease linearly unless SetEase is called, whereas DOTween's default ease is
        /// OutQuad.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal TweenCallback onComplete;
        /// <summary>Reads the start value and gives back what applies an eased progress.</summary>
        internal Func<Action<float>> begin;
        internal Action<float> apply;
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return p => target.localScale = start + (endValue - start) * p;
            });
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float start = target.localScale.x;
                return p => target.localScale = new Vector3(start + (endValue - start) * p, target.localScale.y, target.localScale.z);
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float start = target.localPosition.x;
                return p => target.localPosition = new Vector3(start + (endValue - start) * p, target.localPosition.y, target.localPosition.z);
            });
        }

        /// <summary>
        /// Stops the tweens of the component and of its transform; with complete, they jump to
        /// their end and call OnComplete.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            // DOTween's own DOKill matches only tweens whose target is the component itself, so
            // there a widget's DOKill leaves its transform's DOScale running; here it stops both.
            return DOTween.Kill(target, target.transform, complete);
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.FrameEnd += Update;
            Engine.Resetting += tweens.Clear;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(null, duration, () =>
            {
                float start = getter();
                return p => setter(start + (endValue - start) * p);
            });
        }

        internal static Tweener Add(object target, float duration, Func<Action<float>> begin)
        {
            Tweener t = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(t);
            return t;
        }

        internal static int Kill(object target, object transform, bool complete)
        {
            int killed = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.target != null && (t.target == target || t.target == transform))
                {
                    tweens.Remove(t);
                    killed++;
                    if (complete)
                        Finish(t);
                }
            }
            return killed;
        }

        private static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                UnityEngine.Object unityObject = t.target as UnityEngine.Object;
                if (!tweens.Contains(t))
                    continue;
                if (!ReferenceEquals(unityObject, null) && unityObject == null)
                {
                    tweens.Remove(t);
                    continue;
                }
                t.elapsed += Time.deltaTime;
                if (t.elapsed < t.delay)
                    continue;
                float p = t.duration > 0 ? Math.Min(1f, (t.elapsed - t.delay) / t.duration) : 1f;
                if (p < 1f)
                    Engine.Invoke(() => Apply(t, p));
                else
                {
                    tweens.Remove(t);
                    Finish(t);
                }
            }
        }

        private static void Finish(Tween t)
        {
            Engine.Invoke(() =>
            {
                Apply(t, 1f);
                if (t.onComplete != null)
                    t.onComplete();
            });
        }

        private static void Apply(Tween t, float p)
        {
            if (t.apply == null)
                t.apply = t.begin();
            t.apply(Eased(t.ease, p));
        }

        /// <summary>The back eases overshoot by the usual 1.70158.</summary>
        private static float Eased(Ease ease, float p)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.InBack:
                    return p * p * ((s + 1) * p - s);
                case Ease.OutBack:
                    p -= 1;
                    return p * p * ((s + 1) * p + s) + 1;
                case Ease.InOutBack:
                    const float s2 = s * 1.525f;
                    p *= 2;
                    if (p < 1)
                        return 0.5f * (p * p * ((s2 + 1) * p - s2));
                    p -= 2;
                    return 0.5f * (p * p * ((s2 + 1) * p + s2) + 2);
                default:
                    return p;
            }
        }
    }
}

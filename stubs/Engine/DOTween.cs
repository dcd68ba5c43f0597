// Stand-in for DOTween (DG.Tweening), a Unity asset on no registry. Tweens really run over the
// frames the player steps, from the value at their start to the target, with delay, loops,
// sequences, kill by target and the callbacks the game sets. Every ease is linear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        InBack,
        OutBack,
        InCubic,
        OutQuad,
        InOutQuad,
        OutElastic
    }

    public class Tween
    {
        internal object target;
        internal float delay, duration, elapsed;
        internal int loops = 1, loopsDone;
        internal bool started, killed, completedInSequence;
        internal Action capture;
        internal Action<float> apply;
        internal TweenCallback onStart, onUpdate, onComplete, onStepComplete;

        internal bool TargetDestroyed { get { return target is UnityEngine.Object o && o == null; } }

        void Begin()
        {
            started = true;
            capture?.Invoke();
            onStart?.Invoke();
        }

        /// <summary>Moves the tween on; false once it has ended.</summary>
        internal virtual bool Advance(float dt)
        {
            if (killed || TargetDestroyed) return false;
            elapsed += dt;
            if (elapsed < delay) return true;
            if (!started) Begin();
            float t = elapsed - delay;
            while (duration <= 0 || t >= duration * (loopsDone + 1))
            {
                apply(1);
                loopsDone++;
                onStepComplete?.Invoke();
                if (duration <= 0 || (loops >= 0 && loopsDone >= loops))
                {
                    onUpdate?.Invoke();
                    onComplete?.Invoke();
                    return false;
                }
            }
            apply((t - duration * loopsDone) / duration);
            onUpdate?.Invoke();
            return true;
        }

        /// <summary>Sets the tween to a time inside its sequence.</summary>
        internal void Goto(float t)
        {
            if (!started) Begin();
            apply(duration <= 0 ? 1 : Math.Min(t / duration, 1));
            onUpdate?.Invoke();
            if (t >= duration && !completedInSequence)
            {
                completedInSequence = true;
                onComplete?.Invoke();
            }
        }
    }

    public sealed class Tweener : Tween
    {
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> items = new List<Tween>();

        internal override bool Advance(float dt)
        {
            if (killed || items.Any(i => i.TargetDestroyed)) return false;
            elapsed += dt;
            if (elapsed < delay) return true;
            if (!started)
            {
                started = true;
                onStart?.Invoke();
            }
            // A sequence's own onUpdate is never invoked in this stub, whereas DOTween calls it on
            // each update of the sequence.
            float total = items.Sum(i => i.duration);
            float t = elapsed - delay;
            while (true)
            {
                float local = t - total * loopsDone, offset = 0;
                foreach (var item in items)
                {
                    if (local >= offset) item.Goto(Math.Min(local - offset, item.duration));
                    offset += item.duration;
                }
                if (local < total) return true;
                loopsDone++;
                onStepComplete?.Invoke();
                if (total <= 0 || (loops >= 0 && loopsDone >= loops))
                {
                    onComplete?.Invoke();
                    return false;
                }
                foreach (var item in items) item.completedInSequence = false;
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        internal static void Clear() { tweens.Clear(); }

        internal static void Nest(Tween tween) { tweens.Remove(tween); }

        /// <summary>Called by the engine loop once a frame. Tweens made during it start on the next.</summary>
        internal static void Update(float dt)
        {
            foreach (var tween in tweens.ToArray())
            {
                bool alive;
                try
                {
                    alive = tween.Advance(dt);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    alive = false;
                }
                if (!alive) tweens.Remove(tween);
            }
        }

        internal static int Kill(object target)
        {
            var killed = tweens.Where(t => t.target == target).ToList();
            foreach (var t in killed) t.killed = true;
            return killed.Count;
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(null, () => getter(), v => setter(v), endValue, duration, (a, b, p) => a + (b - a) * p);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Make(null, () => getter(), v => setter(v), endValue, duration, (a, b, p) => (int)Math.Round(a + (b - a) * p));
        }

        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T start = default(T);
            return Add(new Tweener
            {
                target = target,
                duration = duration,
                capture = () => start = get(),
                apply = p => set(lerp(start, end, p))
            });
        }

        internal static Tweener Make(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return Make(target, get, set, end, duration, (a, b, p) => a + (b - a) * p);
        }

        internal static Tweener Make(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            return Make(target, get, set, end, duration, (a, b, p) => a + (b - a) * p);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            DOTween.Nest(t);
            s.items.Add(t);
            return s;
        }

        public static T Play<T>(this T t) where T : Tween { return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        /// <summary>
        /// The flag is ignored here, and every tween advances by the step the engine loop passes
        /// in.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t) { t.killed = true; }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The complete argument is ignored and the tweens are only marked killed, so their targets
        /// stay at their current values. In DOTween, complete set to true first moves them to their
        /// end values.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target); }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(Vector3.one * endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.position.z, z => { var p = target.position; p.z = z; target.position = p; }, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.localPosition.y, y => { var p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Make(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Make(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);
        }
    }
}

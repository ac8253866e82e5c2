// Stand-in for the DOTween library (DG.Tweening): tweens and sequences that change values for real over
// game time, advanced by the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public enum Ease { OutQuad, InOutCubic, OutCubic, OutBack }

    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Action startup;
        internal Action<float> apply;
        internal bool started, completed;

        internal virtual void Goto(float time)
        {
            if (!started) { started = true; startup?.Invoke(); }
            float p = duration <= 0f ? 1f : Math.Min(time / duration, 1f);
            apply?.Invoke(Eased(p));
            if (time >= duration && !completed)
            {
                completed = true;
                onComplete?.Invoke();
            }
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 3) / 2f;
                case Ease.OutCubic: return 1f - (float)Math.Pow(1f - t, 3);
                case Ease.OutBack: return 1f + 2.70158f * (float)Math.Pow(t - 1f, 3) + 1.70158f * (float)Math.Pow(t - 1f, 2);
                default: return -t * (t - 2f);
            }
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> tweens = new List<KeyValuePair<float, Tween>>();
        readonly List<KeyValuePair<float, TweenCallback>> callbacks = new List<KeyValuePair<float, TweenCallback>>();

        public Sequence Append(Tween t) { return Insert(duration, t); }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.tweens.Remove(t);
            tweens.Add(new KeyValuePair<float, Tween>(atPosition, t));
            duration = Math.Max(duration, atPosition + t.duration);
            return this;
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            callbacks.Add(new KeyValuePair<float, TweenCallback>(atPosition, callback));
            duration = Math.Max(duration, atPosition);
            return this;
        }

        internal override void Goto(float time)
        {
            foreach (KeyValuePair<float, Tween> t in tweens.ToArray())
                if (time >= t.Key && !t.Value.completed) t.Value.Goto(time - t.Key);
            foreach (KeyValuePair<float, TweenCallback> c in callbacks.ToArray())
            {
                if (time < c.Key) continue;
                callbacks.Remove(c);
                c.Value();
            }
            if (time >= duration && !completed)
            {
                completed = true;
                onComplete?.Invoke();
            }
        }
    }

    public static class TweenSettingsExtensions
    {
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

    public static class TweenExtensions
    {
        /// <summary>Stops this tween where it is; a null tween is ignored.</summary>
        public static void Kill(this Tween t) { DOTween.tweens.Remove(t); }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            tweens.Add(s);
            return s;
        }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return Make(setter, getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p);
        }

        /// <summary>Stops every running tween of this target where it is.</summary>
        public static int Kill(object target)
        {
            return tweens.RemoveAll(t => ReferenceEquals(t.target, target));
        }

        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            Tweener t = new Tweener { target = target, duration = duration };
            T start = default(T);
            t.startup = () => start = get();
            t.apply = p => set(lerp(start, end, p));
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!tweens.Contains(t)) continue;
                if (t.target is UnityEngine.Object o && o == null) { tweens.Remove(t); continue; }
                t.elapsed += dt;
                try { t.Goto(t.elapsed); }
                catch (Exception e) { Debug.LogError("Tween: " + e.GetType().Name + ": " + e.Message); t.completed = true; }
                if (t.completed) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float p) { return Vector3.LerpUnclamped(a, b, p); }

        static float Lerp(float a, float b, float p) { return a + (b - a) * p; }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.alpha, v => target.alpha = v, endValue, duration, Lerp);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.volume, v => target.volume = v, endValue, duration, Lerp);
        }

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.fieldOfView, v => target.fieldOfView = v, endValue, duration, Lerp);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.position.y, v => target.position = new Vector3(target.position.x, v, target.position.z), endValue, duration, Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.localPosition.y, v => target.localPosition = new Vector3(target.localPosition.x, v, target.localPosition.z), endValue, duration, Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration,
                (a, b, p) => new Vector3(Mathf.LerpAngle(a.x, b.x, p), Mathf.LerpAngle(a.y, b.y, p), Mathf.LerpAngle(a.z, b.z, p)));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.anchoredPosition.y, v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v), endValue, duration, Lerp);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.Make(target, () => target.color, v => target.color = v, endValue, duration, Color.Lerp);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.Make(target, () => target.color, v => target.color = v, endValue, duration, Color.Lerp);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration, Lerp);
        }

        /// <summary>Shakes the camera's position by up to strength, fading out, and puts it back at the end.</summary>
        public static Tweener DOShakePosition(this Camera target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            Transform t = target.transform;
            // vibrato and randomness are ignored here; in DOTween they set how many shakes occur
            // and how much each shake's direction varies. The stub instead picks a new random
            // offset every frame.
            return DOTween.Make(target, () => t.localPosition, v => t.localPosition = v, t.localPosition, duration,
                (start, end, p) => p >= 1f ? start : start + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * strength * (fadeOut ? 1f - p : 1f));
        }

        public static Tweener DOShakeRotation(this Camera target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            Transform t = target.transform;
            // As with DOShakePosition, vibrato and randomness have no effect in this stub, unlike
            // DOTween.
            return DOTween.Make(target, () => t.localRotation, v => t.localRotation = v, t.localRotation, duration,
                (start, end, p) => p >= 1f ? start : start * Quaternion.Euler(new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * strength * (fadeOut ? 1f - p : 1f)));
        }

        public static int DOKill(this UnityEngine.Object target) { return DOTween.Kill(target); }
    }
}

// Stand-in for DOTween: the tweens and shortcuts that the game calls. Tweens run in the engine's
// frames on scaled time (an updater object is made on first use), take their start value when
// they start, reach their end value, then call OnComplete; a shake returns to its start.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        Linear,
        InCubic
    }

    public enum RotateMode
    {
        Fast,
        LocalAxisAdd
    }

    public class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal float elapsed;
        internal bool started;
        internal bool paused;
        internal Ease ease = Ease.OutQuad;
        internal Action begin;
        internal Action<float> update;
        internal Action complete;

        public Tween OnComplete(Action action)
        {
            complete = action;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>Advances by dt; true once the end value is reached.</summary>
        internal bool Step(float dt)
        {
            if (paused)
                return false;
            delay -= dt;
            if (delay > 0)
                return false;
            if (!started)
            {
                started = true;
                begin();
            }
            elapsed += -delay;
            delay = 0;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            update(ease == Ease.Linear ? t : ease == Ease.InCubic ? t * t * t : 1 - (1 - t) * (1 - t));
            return t >= 1;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        class Updater : MonoBehaviour
        {
            void Update()
            {
                foreach (var tween in tweens.ToArray())
                    EngineLoop.Guard(() =>
                    {
                        if (!tween.Step(Time.deltaTime))
                            return;
                        tweens.Remove(tween);
                        tween.complete?.Invoke();
                    });
            }
        }

        static Updater updater;

        internal static Tween Play(object target, float duration, Action begin, Action<float> update)
        {
            if (updater == null)
                updater = new GameObject { name = "[DOTween]" }.AddComponent<Updater>();
            var tween = new Tween { target = target, duration = duration, begin = begin, update = update };
            tweens.Add(tween);
            return tween;
        }

        internal static int Pause(object target)
        {
            var found = tweens.FindAll(t => t.target == target);
            found.ForEach(t => t.paused = true);
            return found.Count;
        }

        public static Tween To(Func<int> getter, Action<int> setter, int endValue, float duration)
        {
            int from = 0;
            return Play(setter, duration, () => from = getter(), k => setter((int)Math.Round(from + (endValue - from) * k)));
        }
    }

    public static class ShortcutExtensions
    {
        static Tween Float(object target, Func<float> get, Action<float> set, float endValue, float duration)
        {
            float from = 0;
            return DOTween.Play(target, duration, () => from = get(), k => set(from + (endValue - from) * k));
        }

        public static Tween DOMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.x,
                x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.y,
                y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.x,
                x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration);
        }

        /// <summary>
        /// Fast mode here interpolates each Euler angle on its own, so 350 to 10 degrees turns back
        /// through 180, while DOTween's Fast mode takes the shortest way round.
        /// </summary>
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero, to = endValue;
            return DOTween.Play(target, duration, () =>
            {
                from = target.localEulerAngles;
                if (mode == RotateMode.LocalAxisAdd)
                    to = from + endValue;
            }, k => target.localEulerAngles = from + (to - from) * k);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Play(target, duration, () => from = target.localScale,
                k => target.localScale = from + (endValue - from) * k);
        }

        /// <summary>
        /// Vibrato, randomness and snapping are ignored here: each frame takes a fresh random x and
        /// y offset of up to the current strength, while DOTween builds a shake from vibrato steps.
        /// </summary>
        public static Tween DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Play(target, duration, () => from = target.position, k =>
            {
                float s = k >= 1 ? 0 : strength * (fadeOut ? 1 - k : 1);
                target.position = from + new Vector3(UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s), 0);
            });
        }

        public static Tween DOFade(this AudioSource target, float endValue, float duration)
        {
            return Float(target, () => target.volume, v => target.volume = v, endValue, duration);
        }

        public static Tween DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color from = Color.white;
            return DOTween.Play(target, duration, () => from = target.color, k => target.color = Color.Lerp(from, endValue, k));
        }

        public static Tween DOFillAmount(this Image target, float endValue, float duration)
        {
            return Float(target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration);
        }

        public static int DOPause(this Component target)
        {
            return DOTween.Pause(target);
        }
    }
}

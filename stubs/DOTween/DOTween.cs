/* Small working replacement for the DOTween tween library: tweens and sequences that advance with the engine's frames. */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public static class DOTween
    {
        internal static readonly List<Tween> playing = new List<Tween>();

        static DOTween()
        {
            Engine.Ticked += Update;
            Engine.Unloaded += playing.Clear;
        }

        public static Sequence Sequence() => new Sequence();

        private static void Update()
        {
            foreach (Tween tween in playing.ToArray())
            {
                if (playing.Contains(tween))
                {
                    tween.elapsed += Time.deltaTime;
                    tween.Goto(tween.elapsed);
                    if (tween.done)
                    {
                        playing.Remove(tween);
                        tween.killed = tween.autoKill;
                    }
                }
            }
        }
    }

    public abstract class Tween
    {
        internal float elapsed;
        internal bool done;
        internal bool killed;
        internal bool autoKill = true;
        private bool started;
        private int loops = 1;
        private TweenCallback onComplete;

        // Plays on its own from the next frame, unless a sequence takes it.
        protected Tween() => DOTween.playing.Add(this);

        // The length of one loop.
        internal abstract float Duration { get; }
        internal float FullDuration => Duration * Math.Max(loops, 1);

        protected virtual void Begin()
        {
        }

        protected abstract void Apply(float time);

        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            bool end = loops >= 0 && time >= Duration * loops;
            Apply(end || Duration <= 0f ? Duration : time % Duration);
            if (end && !done)
            {
                done = true;
                onComplete?.Invoke();
            }
        }

        internal virtual void Rewind()
        {
            elapsed = 0f;
            started = done = false;
        }

        public Tween SetAutoKill(bool value)
        {
            autoKill = value;
            return this;
        }

        // -1 loops for ever.
        public Tween SetLoops(int count)
        {
            loops = count;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public void Pause() => DOTween.playing.Remove(this);

        public void Restart()
        {
            if (!killed)
            {
                Rewind();
                Pause();
                DOTween.playing.Add(this);
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        private readonly Func<Vector3, float, Vector3> valueAt;
        private readonly float duration;
        private Vector3 from;

        // valueAt gives the value from the start value and the part of the duration gone (0 to 1).
        // A zero duration applies the end value at once.
        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Func<Vector3, float, Vector3> valueAt, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.valueAt = valueAt;
            this.duration = duration;
            if (duration <= 0f)
            {
                Goto(0f);
                Pause();
            }
        }

        internal override float Duration => duration;
        protected override void Begin() => from = getter();
        protected override void Apply(float time) => setter(valueAt(from, duration <= 0f ? 1f : time / duration));
    }

    public class Sequence : Tween
    {
        private readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        private float duration;
        private float lastStart;
        private float lastTime = -1f;

        internal override float Duration => duration;
        public Sequence Append(Tween tween) => Insert(duration, tween);
        public Sequence Join(Tween tween) => Insert(lastStart, tween);

        public Sequence Insert(float atPosition, Tween tween)
        {
            tween.Pause();
            items.Add((atPosition, tween, null));
            lastStart = atPosition;
            duration = Math.Max(duration, atPosition + tween.FullDuration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add((duration, null, callback));
            return this;
        }

        protected override void Apply(float time)
        {
            foreach (var item in items)
            {
                if (item.callback != null && lastTime < item.at && item.at <= time)
                {
                    item.callback();
                }
                else if (item.tween != null && time >= item.at && !item.tween.done)
                {
                    item.tween.Goto(time - item.at);
                }
            }
            lastTime = time;
        }

        internal override void Rewind()
        {
            base.Rewind();
            lastTime = -1f;
            items.ForEach(item => item.tween?.Rewind());
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            Fade(() => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            Fade(() => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            To(() => new Vector3(target.alpha, 0f), v => target.alpha = v.x, new Vector3(endValue, 0f), duration);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            To(() => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration) =>
            To(() => new Vector3(target.anchoredPosition.y, 0f), v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v.x),
                new Vector3(endValue, 0f), duration);

        // Shakes the local position by punch and back, vibrato times, dying away.
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity) =>
            new Tweener(() => target.localPosition, v => target.localPosition = v,
                (from, t) => from + punch * (Mathf.Sin(t * Mathf.PI * 2f * vibrato) * (1f - t)), duration);

        private static Tweener Fade(Func<Color> getter, Action<Color> setter, float alpha, float duration) =>
            To(() => new Vector3(getter().a, 0f), v => setter(new Color(getter().r, getter().g, getter().b, v.x)), new Vector3(alpha, 0f), duration);

        /// <summary>
        /// Values change linearly here, while real DOTween gives new tweens an OutQuad ease by
        /// default.
        /// </summary>
        private static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) =>
            new Tweener(getter, setter, (from, t) => Vector3.Lerp(from, endValue, t), duration);
    }
}

// Small working replacement for DOTween: tweens that interpolate over the engine stand-in's frames,
// ticked by a hidden updater object.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {

    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);
    public delegate void TweenCallback();

    /// <summary>
    /// Goes from the value found when it starts, after its delay, to the end value over its duration,
    /// from the frame after its creation on.
    /// </summary>
    public class Tween {
        Action begin;
        Action<float> step;
        float duration;
        float delay;
        int ticks;
        int frame;
        bool started;
        bool playing = true;
        TweenCallback onComplete;

        internal Tween(float duration, Action begin, Action<float> step) {
            this.duration = duration;
            this.begin = begin;
            this.step = step;
            frame = Time.frameCount;
            DOTween.Add(this);
        }

        public bool IsPlaying() { return playing; }

        public Tween SetDelay(float delay) {
            this.delay = delay;
            return this;
        }

        public Tween OnComplete(TweenCallback action) {
            onComplete = action;
            return this;
        }

        public void Complete() {
            if (!playing) return;
            if (!started) begin();
            started = true;
            step(1);
            playing = false;
            if (onComplete != null) onComplete();
        }

        internal void Update() {
            if (!playing || Time.frameCount == frame) return;
            ticks++;
            float elapsed = (float)((double)ticks * Time.deltaTime);
            if (elapsed < delay) return;
            if (!started) begin();
            started = true;
            // Progress is applied linearly, while DOTween by default eases with OutQuad unless an
            // ease is set.
            float progress = duration > 0 ? (elapsed - delay) / duration : 1;
            if (progress >= 1) Complete();
            else step(progress);
        }
    }

    public static class DOTween {
        static List<Tween> tweens = new List<Tween>();
        static GameObject updater;

        internal static void Add(Tween tween) {
            // A cleared scene takes the updater with it, and its tweens.
            if (updater == null || !updater.activeSelf) {
                tweens = new List<Tween>();
                updater = new GameObject("[DOTween]");
                updater.AddComponent<DOTweenUpdater>();
            }
            tweens.Add(tween);
        }

        internal static void Update() {
            foreach (Tween tween in tweens.ToArray()) tween.Update();
            tweens.RemoveAll(tween => !tween.IsPlaying());
        }

        public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
            float start = 0;
            return new Tween(duration, () => start = getter(), p => setter(start + (endValue - start) * p));
        }

        public static Tween To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) {
            Color start = Color.clear;
            return new Tween(duration, () => start = getter(), p => setter(Color.Lerp(start, endValue, p)));
        }
    }

    class DOTweenUpdater : MonoBehaviour {
        void Update() {
            DOTween.Update();
        }
    }

    public static class ShortcutExtensions {
        public static Tween DOFade(this Image image, float endValue, float duration) {
            return DOTween.To(() => image.color.a, a => image.color.a = a, endValue, duration);
        }

        public static Tween DOColor(this Image image, Color endValue, float duration) {
            return DOTween.To(() => image.color, c => image.color = c, endValue, duration);
        }

        public static Tween DOLocalMoveX(this Transform transform, float endValue, float duration) {
            return DOTween.To(() => transform.localPosition.x, x => transform.localPosition.x = x, endValue, duration);
        }

        public static Tween DOLocalMoveY(this Transform transform, float endValue, float duration) {
            return DOTween.To(() => transform.localPosition.y, y => transform.localPosition.y = y, endValue, duration);
        }

        public static Tween DOMove(this Transform transform, Vector3 endValue, float duration) {
            Vector3 start = endValue;
            return new Tween(duration, () => start = transform.position, p => transform.position = start + (endValue - start) * p);
        }

        // The anchored position is the local position in the engine stand-in.
        public static Tween DOAnchorPos3DX(this RectTransform transform, float endValue, float duration) {
            return transform.DOLocalMoveX(endValue, duration);
        }

        public static Tween DOAnchorPos3DY(this RectTransform transform, float endValue, float duration) {
            return transform.DOLocalMoveY(endValue, duration);
        }
    }
}

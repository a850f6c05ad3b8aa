// Stand-in for DOTween and DOTween Pro (DG.Tweening): tweens run over engine frames, driven by a hidden runner object.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad }
    public enum ScrambleMode { None, All, Numerals }
    // The project's tags for a dialog's show and hide animations.
    public enum TweenID { None, tweenShow, tweenHide }

    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool playing = true, started, autoKill = true;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onComplete, onUpdate;

        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tween OnUpdate(TweenCallback action) { onUpdate = action; return this; }
        public Tween SetEase(Ease e) { ease = e; return this; }
        public Tween SetDelay(float d) { delay = d; return this; }
        public Tween Play() { playing = true; return this; }
        public Tween Pause() { playing = false; return this; }
        /// <summary>
        /// Restart here clears started, so the getter is read again for a fresh start value, while
        /// DOTween rewinds to the start value it captured the first time.
        /// </summary>
        public void Restart() { elapsed = 0; started = false; playing = true; DOTween.Add(this); }
        public void Kill(bool complete = false) { if (complete) Finish(); DOTween.Remove(this); }

        // Advances the tween; true when it is over (finished, or its target destroyed).
        internal bool Step(float dt)
        {
            if (target is UnityEngine.Object o && o == null) return true;
            if (!playing) return false;
            elapsed += dt;
            if (elapsed < delay) return false;
            float t = duration <= 0 ? 1f : Mathf.Clamp01((elapsed - delay) / duration);
            if (t >= 1f) { Finish(); return autoKill; }
            if (!started) { started = true; begin?.Invoke(); }
            apply?.Invoke(Eval(t));
            onUpdate?.Invoke();
            return false;
        }

        void Finish()
        {
            if (!started) { started = true; begin?.Invoke(); }
            apply?.Invoke(1f);
            playing = false;
            onUpdate?.Invoke();
            onComplete?.Invoke();
        }

        float Eval(float t)
        {
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.Linear: return t;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween
    {
        // A tween from the value the getter gives when it starts (after its delay) to the end value.
        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T start = default(T);
            var tw = new Tweener { target = target, duration = duration };
            tw.begin = () => start = get();
            tw.apply = t => set(lerp(start, end, t));
            DOTween.Add(tw);
            return tw;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();
        static DOTweenRunner s_Runner;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Tweener.Make<float>(null, () => getter(), v => setter(v), endValue, duration, Mathf.Lerp);
        }

        /// <summary>
        /// Only the target reference is matched here; DOTween's Kill also finds tweens by an id set
        /// with SetId.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            var found = s_Tweens.FindAll(t => ReferenceEquals(t.target, targetOrId));
            foreach (Tween t in found) t.Kill(complete);
            return found.Count;
        }

        public static int Pause(object targetOrId)
        {
            // As in Kill, only the target is matched here, unlike DOTween, which also matches ids.
            var found = s_Tweens.FindAll(t => ReferenceEquals(t.target, targetOrId));
            foreach (Tween t in found) t.Pause();
            return found.Count;
        }

        internal static void Add(Tween t)
        {
            if (!s_Tweens.Contains(t)) s_Tweens.Add(t);
            if (s_Runner == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<DOTweenRunner>();
            }
        }

        internal static void Remove(Tween t) { s_Tweens.Remove(t); }

        internal static void Update(float dt)
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (!s_Tweens.Contains(t)) continue;
                bool over;
                try { over = t.Step(dt); }
                catch (Exception e) { Debug.LogError(e); over = true; }
                if (over) s_Tweens.Remove(t);
            }
        }
    }

    // The hidden object whose Update advances every tween once a frame.
    public class DOTweenRunner : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored here and in DOMoveX and DOLocalMoveY; DOTween rounds
        /// the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.Make(target, () => target.position, v => target.position = v, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Make(target, () => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; }, endValue, duration, Mathf.Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Make(target, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration, Mathf.Lerp);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Make(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Tweener.Make(target, () => target.alpha, a => target.alpha = a, endValue, duration, Mathf.Lerp);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Tweener.Make(target, () => target.color, c => target.color = c, endValue, duration, Color.Lerp);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return Tweener.Make(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration, Mathf.Lerp);
        }

        // Writes the new text in from its first character; scrambling is not shown.
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            endValue = endValue ?? "";
            return Tweener.Make(target, () => 0f, t => target.text = endValue.Substring(0, (int)Math.Round(endValue.Length * t)), 1f, duration, Mathf.Lerp);
        }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
    }

    // DOTween Pro's inspector-made animation. The animated property and end value are scene data that is not here,
    // so its tween only lasts `duration` and then fires onComplete.
    public class DOTweenAnimation : MonoBehaviour
    {
        public TweenID tweenID;
        public bool autoKill = true;
        public Ease easeType = Ease.OutQuad;
        public float duration = 1f;
        public bool hasOnComplete;
        public UnityEvent onComplete;
        public Component target;
        public Tween tween;

        /// <summary>
        /// Unlike DOTween Pro, which builds the tween when the component wakes, nothing here calls
        /// CreateTween on its own, so DOPlay and DOPause do nothing until CreateTween or DORestart
        /// has run.
        /// </summary>
        public void CreateTween()
        {
            if (tween != null) tween.Kill();
            tween = new Tweener { target = this, duration = duration, ease = easeType, autoKill = autoKill };
            tween.OnComplete(() => { if (hasOnComplete && onComplete != null) onComplete.Invoke(); });
            DOTween.Add(tween);
        }

        public void DOPlay() { if (tween != null) tween.Play(); }
        public void DOPause() { if (tween != null) tween.Pause(); }
        /// <summary>
        /// fromHere is ignored here; in DOTween Pro a true value rebuilds the tween from the
        /// target's current state.
        /// </summary>
        public void DORestart(bool fromHere = false) { if (tween == null) CreateTween(); else tween.Restart(); }
    }
}

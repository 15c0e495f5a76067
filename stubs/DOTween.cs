// Stand-in for DOTween (the tweening library): the Transform and Image shortcuts the scripts call,
// SetEase, OnKill and DOKill. Tweens run on the frame loop, advanced by a kept "[DOTween]" object, as DOTween does.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
        InBack,
        OutBack
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd,
        LocalAxisAdd
    }

    /// <summary>
    /// One running animation. Its start value is read at its first update (the frame after it was
    /// created); it ends on the exact end value, then OnKill runs.
    /// </summary>
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float elapsed;
        internal float createdAt;
        internal bool started;
        internal Ease easeType = Ease.OutQuad;
        internal TweenCallback onKill;

        internal abstract void Startup();

        // f: the eased share of the way (Back eases overshoot); exactly 1 sets the end value.
        internal abstract void Apply(float f);
    }

    public abstract class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        // Stops the target's running tweens; with complete they first jump to their end values.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTweenComponent.Kill(target, complete);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To<Vector3, Vector3, VectorOptions>(target, () => target.localPosition,
                (s, e, f) => target.localPosition = Lerp(s, e, f), endValue, duration);
        }

        // The X and Y moves change that axis only; the others keep what they hold at each update.
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return To<Vector3, Vector3, VectorOptions>(target, () => target.localPosition, (s, e, f) =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(Lerp(s.x, e.x, f), p.y, p.z);
            }, new Vector3(endValue, 0, 0), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return To<Vector3, Vector3, VectorOptions>(target, () => target.localPosition, (s, e, f) =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, Lerp(s.y, e.y, f), p.z);
            }, new Vector3(0, endValue, 0), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To<Vector3, Vector3, VectorOptions>(target, () => target.localScale,
                (s, e, f) => target.localScale = Lerp(s, e, f), endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To<Quaternion, Vector3, QuaternionOptions>(target, () => target.localEulerAngles,
                (s, e, f) => target.localRotation = Rotation(s, e, mode, f), endValue, duration);
        }

        // Fades the alpha only; the colour keeps what it holds at each update.
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            return To<Color, Color, ColorOptions>(target, () => target.color, (s, e, f) =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, Lerp(s.a, e.a, f));
            }, new Color(0, 0, 0, endValue), duration);
        }

        static TweenerCore<T1, T2, TPlugOptions> To<T1, T2, TPlugOptions>(UnityEngine.Object target, Func<T2> getter, Action<T2, T2, float> setter, T2 endValue, float duration) where TPlugOptions : struct
        {
            TweenerCore<T1, T2, TPlugOptions> t = new TweenerCore<T1, T2, TPlugOptions>();
            t.target = target;
            t.getter = getter;
            t.setter = setter;
            t.endValue = endValue;
            t.duration = duration;
            DOTweenComponent.Add(t);
            return t;
        }

        // Fast turns the short way on each axis, FastBeyond360 the whole difference; the Add modes
        // turn by endValue from the start (the same as adding the rotation, for one-axis turns).
        static Quaternion Rotation(Vector3 start, Vector3 end, RotateMode mode, float f)
        {
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd)
            {
                end = new Vector3(start.x + end.x, start.y + end.y, start.z + end.z);
            }
            if (f == 1f)
            {
                return Quaternion.Euler(end.x, end.y, end.z);
            }
            Vector3 diff = new Vector3(end.x - start.x, end.y - start.y, end.z - start.z);
            if (mode == RotateMode.Fast)
            {
                diff = new Vector3(ShortWay(diff.x), ShortWay(diff.y), ShortWay(diff.z));
            }
            return Quaternion.Euler(start.x + diff.x * f, start.y + diff.y * f, start.z + diff.z * f);
        }

        static float ShortWay(float angle)
        {
            angle %= 360f;
            if (angle > 180f)
            {
                angle -= 360f;
            }
            else if (angle < -180f)
            {
                angle += 360f;
            }
            return angle;
        }

        static float Lerp(float a, float b, float f)
        {
            return f == 1f ? b : a + (b - a) * f;
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float f)
        {
            return new Vector3(Lerp(a.x, b.x, f), Lerp(a.y, b.y, f), Lerp(a.z, b.z, f));
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>A tween of a T1 property between T2 values.</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue;
        public T2 endValue;
        internal Func<T2> getter;
        internal Action<T2, T2, float> setter;

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void Apply(float f)
        {
            setter(startValue, endValue, f);
        }
    }

    /// <summary>The script on the "[DOTween]" object: advances the running tweens each frame, in creation order.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                // First tween, or the old object is gone (a host reset): its tweens go with it.
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            t.createdAt = Time.time;
            instance.tweens.Add(t);
        }

        internal static int Kill(UnityEngine.Object target, bool complete)
        {
            if (instance == null)
            {
                return 0;
            }
            List<Tween> killed = instance.tweens.FindAll(t => t.target == target);
            instance.tweens.RemoveAll(killed.Contains);
            foreach (Tween t in killed)
            {
                if (complete)
                {
                    if (!t.started)
                    {
                        t.started = true;
                        t.Startup();
                    }
                    t.Apply(1f);
                }
            }
            RunOnKill(killed);
            return killed.Count;
        }

        void Update()
        {
            List<Tween> completed = new List<Tween>();
            foreach (Tween t in tweens)
            {
                // A tween starts the frame after it was made; one whose target is destroyed is dropped.
                if (t.createdAt == Time.time || t.target == null)
                {
                    continue;
                }
                if (!t.started)
                {
                    t.started = true;
                    t.Startup();
                }
                t.elapsed += Time.deltaTime;
                if (t.elapsed >= t.duration)
                {
                    t.Apply(1f);
                    completed.Add(t);
                }
                else
                {
                    t.Apply(Evaluate(t.easeType, t.elapsed / t.duration));
                }
            }
            tweens.RemoveAll(t => t.target == null || completed.Contains(t));
            RunOnKill(completed);
        }

        static void RunOnKill(List<Tween> ended)
        {
            foreach (Tween t in ended)
            {
                if (t.onKill == null)
                {
                    continue;
                }
                // As DOTween's safe mode: an error in one callback does not stop the others.
                try
                {
                    t.onKill();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.OutQuad:
                    return -t * (t - 2);
                case Ease.InBack:
                    return t * t * ((s + 1) * t - s);
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                default:
                    return t;
            }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    // Per-type plugin settings; the shortcuts used here need none.
    public struct VectorOptions
    {
    }

    public struct QuaternionOptions
    {
    }

    public struct ColorOptions
    {
    }
}

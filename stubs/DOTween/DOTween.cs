// Stand-in for DOTween (DG.Tweening): the shortcut tweens the game calls (DOFade, DOMove, DOMoveX,
// DOMoveY, DOLocalMove, DOScale, DOPause, DOKill), SetEase and SetLoops. Tweens really move their
// values: TweenRunner.Step (called by the Engine once a frame after Update) advances them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutSine
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    // One running tween. It reads its start value on its first step and then sets
    // start + (end - start) * ease(fraction) each frame until its duration is over.
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal Ease ease = Ease.Linear;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool paused;
        internal bool killed;
        internal bool started;
        internal float elapsed;
        internal int completedLoops;

        // Reads the start value; the returned action applies an eased fraction (0 = start, 1 = end).
        internal Func<Action<float>> begin;
        internal Action<float> apply;
    }

    public class Tweener : Tween
    {
        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        // loops: how many times to play (-1 = forever); Yoyo plays every other loop backwards.
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }
    }

    internal static class TweenRunner
    {
        static readonly List<Tween> live = new List<Tween>();

        // Makes a tween; a 0-duration tween applies its end value at once.
        internal static Tweener Create(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin };
            if (duration <= 0f)
            {
                t.started = true;
                t.apply = begin();
                t.apply(1f);
                return t;
            }
            live.Add(t);
            return t;
        }

        // Kills (or pauses) every live tween whose target is the given object; returns how many.
        internal static int ForTarget(UnityEngine.Object target, bool kill)
        {
            int count = 0;
            foreach (Tween t in live)
            {
                if (!t.killed && ReferenceEquals(t.target, target))
                {
                    if (kill)
                    {
                        t.killed = true;
                    }
                    else
                    {
                        t.paused = true;
                    }
                    count++;
                }
            }
            live.RemoveAll(t => t.killed);
            return count;
        }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in live.ToArray())
            {
                if (t.killed)
                {
                    continue;
                }
                if (t.target == null)
                {
                    // The target was destroyed: drop the tween.
                    t.killed = true;
                    continue;
                }
                if (t.paused)
                {
                    continue;
                }
                if (!t.started)
                {
                    t.started = true;
                    t.apply = t.begin();
                }
                Advance(t, dt);
            }
            live.RemoveAll(t => t.killed);
        }

        static void Advance(Tween t, float dt)
        {
            t.elapsed += dt;
            while (t.elapsed >= t.duration)
            {
                t.completedLoops++;
                if (t.loops >= 0 && t.completedLoops >= Math.Max(t.loops, 1))
                {
                    // The last loop ends where its leg ends.
                    t.apply(Backwards(t, t.completedLoops - 1) ? 0f : 1f);
                    t.killed = true;
                    return;
                }
                t.elapsed -= t.duration;
            }
            float x = t.elapsed / t.duration;
            t.apply(Eased(t.ease, Backwards(t, t.completedLoops) ? 1f - x : x));
        }

        // Yoyo plays every odd loop backwards.
        static bool Backwards(Tween t, int loopIndex)
        {
            return t.loopType == LoopType.Yoyo && loopIndex % 2 == 1;
        }

        static float Eased(Ease ease, float x)
        {
            switch (ease)
            {
                case Ease.OutSine:
                    return (float)Math.Sin(x * Math.PI / 2);
                default:
                    return x;
            }
        }

        internal static void ResetState()
        {
            live.Clear();
        }
    }

    // The shortcut extensions.
    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return FadeColor(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return TweenRunner.Create(target, duration, () =>
            {
                float from = target.alpha;
                return f => target.alpha = from + (endValue - from) * f;
            });
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return FadeColor(target, () => target.color, c => target.color = c, endValue, duration);
        }

        static Tweener FadeColor(UnityEngine.Object target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            return TweenRunner.Create(target, duration, () =>
            {
                float from = get().a;
                return f =>
                {
                    Color c = get();
                    c.a = from + (endValue - from) * f;
                    set(c);
                };
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return TweenRunner.Create(target, duration, () =>
            {
                Vector3 from = target.position;
                return f => target.position = from + (endValue - from) * f;
            });
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return MoveAxis(target, true, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return MoveAxis(target, false, endValue, duration);
        }

        // Moves only x (or y); the other axes keep whatever they are at each step.
        static Tweener MoveAxis(Transform target, bool x, float endValue, float duration)
        {
            return TweenRunner.Create(target, duration, () =>
            {
                float from = x ? target.position.x : target.position.y;
                return f =>
                {
                    Vector3 p = target.position;
                    float v = from + (endValue - from) * f;
                    if (x)
                    {
                        p.x = v;
                    }
                    else
                    {
                        p.y = v;
                    }
                    target.position = p;
                };
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return TweenRunner.Create(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return f => target.localPosition = from + (endValue - from) * f;
            });
        }

        // Scales uniformly to endValue on every axis.
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 end = new Vector3(endValue, endValue, endValue);
            return TweenRunner.Create(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return f => target.localScale = from + (end - from) * f;
            });
        }

        // Pauses every tween whose target is this component.
        public static int DOPause(this Component target)
        {
            return TweenRunner.ForTarget(target, false);
        }

        // Kills every tween whose target is this component, leaving the values where they are.
        public static int DOKill(this Component target)
        {
            return TweenRunner.ForTarget(target, true);
        }
    }
}

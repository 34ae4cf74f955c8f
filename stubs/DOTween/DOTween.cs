// Stand-in for DOTween (DG.Tweening): a small working replacement written from the game's calls
// (a looping Sequence of one blendable local rotation). Tweens are advanced by a hidden driver
// MonoBehaviour, on Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InBounce,
        OutBounce,
        InOutBounce,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        InCirc,
        OutCirc,
        InOutCirc
    }

    public enum LoopType
    {
        Restart = 0,
        Yoyo = 1,
        Incremental = 2
    }

    public enum RotateMode
    {
        FastBeyond360
    }

    public abstract class Tween
    {
        /// <summary>
        /// New tweens start with Linear easing in this stub, whereas DOTween's default ease is
        /// OutQuad.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal int loops = 1;            // -1: forever
        internal LoopType loopType = LoopType.Restart;
        internal Sequence parent;
        internal bool killed;
        internal double elapsed;           // top-level tweens only: time since start, all loops

        internal abstract double Duration { get; }   // one loop

        // A nested tween cannot loop forever: it counts as one loop.
        internal int Loops
        {
            get { return loops < 0 && parent != null ? 1 : (loops == 0 ? 1 : loops); }
        }

        internal double FullDuration
        {
            get { return Loops < 0 ? double.PositiveInfinity : Duration * Loops; }
        }

        // Net change of one full play, in plays of one loop (used when a parent loops incrementally).
        internal double EndUnits
        {
            get
            {
                int n = Loops < 0 ? 1 : Loops;
                switch (loopType)
                {
                    case LoopType.Yoyo: return n % 2;
                    case LoopType.Incremental: return n;
                    default: return 1;
                }
            }
        }

        // Places the tween at loop k, time t within that loop; cycles adds whole plays on top.
        internal abstract void Render(long k, double t, double cycles);

        internal abstract bool TargetLost();

        // Places the tween at a time of its full play (0..FullDuration).
        internal void Goto(double time, double cycles)
        {
            double d = Duration;
            int n = Loops;
            if (!(d > 0))
            {
                Render(n < 0 ? 0 : n - 1, d, cycles);
            }
            else if (n > 0 && time >= d * n)
            {
                Render(n - 1, d, cycles);
            }
            else
            {
                long k = (long)Math.Floor(time / d);
                Render(k, k == 0 ? time : time - k * d, cycles);
            }
        }

        // Advances a top-level tween; returns false once it has finished.
        internal bool Step(double dt)
        {
            elapsed += dt;
            Goto(elapsed, 0);
            return Duration > 0 && (Loops < 0 || elapsed < FullDuration);
        }

        public void Kill(bool complete = false)
        {
            if (killed || parent != null)
            {
                return;
            }
            if (complete && !TargetLost())
            {
                if (Loops < 0)
                {
                    double d = Duration;
                    long k = d > 0 && !double.IsInfinity(d) ? (long)Math.Floor(elapsed / d) : 0;
                    Render(k, d, 0);
                }
                else
                {
                    Goto(FullDuration, 0);
                }
            }
            killed = true;
            DOTween.Remove(this);
        }

        internal static double Evaluate(Ease ease, double t)
        {
            const double s = 1.70158;
            switch (ease)
            {
                case Ease.InBounce:
                    return 1 - Bounce(1 - t);
                case Ease.OutBounce:
                    return Bounce(t);
                case Ease.InOutBounce:
                    return t < 0.5 ? 0.5 * (1 - Bounce(1 - 2 * t)) : 0.5 * Bounce(2 * t - 1) + 0.5;
                case Ease.InElastic:
                    if (t <= 0 || t >= 1)
                    {
                        return t <= 0 ? 0 : 1;
                    }
                    return -(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1 - 0.3 / 4) * 2 * Math.PI / 0.3));
                case Ease.OutElastic:
                    if (t <= 0 || t >= 1)
                    {
                        return t <= 0 ? 0 : 1;
                    }
                    return Math.Pow(2, -10 * t) * Math.Sin((t - 0.3 / 4) * 2 * Math.PI / 0.3) + 1;
                case Ease.InOutElastic:
                {
                    if (t <= 0 || t >= 1)
                    {
                        return t <= 0 ? 0 : 1;
                    }
                    double u = 2 * t - 1;
                    double sine = Math.Sin((u - 0.45 / 4) * 2 * Math.PI / 0.45);
                    return u < 0
                        ? -0.5 * Math.Pow(2, 10 * u) * sine
                        : 0.5 * Math.Pow(2, -10 * u) * sine + 1;
                }
                case Ease.InBack:
                    return t * t * ((s + 1) * t - s);
                case Ease.OutBack:
                {
                    double u = t - 1;
                    return u * u * ((s + 1) * u + s) + 1;
                }
                case Ease.InOutBack:
                {
                    double s2 = s * 1.525;
                    double u = 2 * t;
                    if (u < 1)
                    {
                        return 0.5 * (u * u * ((s2 + 1) * u - s2));
                    }
                    u -= 2;
                    return 0.5 * (u * u * ((s2 + 1) * u + s2) + 2);
                }
                case Ease.InCirc:
                    return 1 - Math.Sqrt(1 - t * t);
                case Ease.OutCirc:
                    return Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc:
                {
                    double u = 2 * t;
                    if (u < 1)
                    {
                        return -0.5 * (Math.Sqrt(1 - u * u) - 1);
                    }
                    u -= 2;
                    return 0.5 * (Math.Sqrt(1 - u * u) + 1);
                }
                default:
                    return t;
            }
        }

        static double Bounce(double t)
        {
            if (t < 1 / 2.75)
            {
                return 7.5625 * t * t;
            }
            if (t < 2 / 2.75)
            {
                t -= 1.5 / 2.75;
                return 7.5625 * t * t + 0.75;
            }
            if (t < 2.5 / 2.75)
            {
                t -= 2.25 / 2.75;
                return 7.5625 * t * t + 0.9375;
            }
            t -= 2.625 / 2.75;
            return 7.5625 * t * t + 0.984375;
        }
    }

    // A blendable local rotation by byValue: each step adds only the change since the last step.
    public class Tweener : Tween
    {
        readonly Transform target;
        readonly Vector3 byValue;
        readonly double duration;
        double applied;                    // eased value applied so far, in units of byValue

        internal Tweener(Transform target, Vector3 byValue, float duration)
        {
            this.target = target;
            this.byValue = byValue;
            this.duration = duration;
        }

        internal override double Duration
        {
            get { return duration; }
        }

        internal override bool TargetLost()
        {
            return target == null;
        }

        internal override void Render(long k, double t, double cycles)
        {
            double frac = duration > 0 && t < duration ? Math.Max(0, t) / duration : 1;
            if (loopType == LoopType.Yoyo && k % 2 == 1)
            {
                frac = 1 - frac;
            }
            double value = Evaluate(ease, frac) + cycles * EndUnits;
            if (loopType == LoopType.Incremental)
            {
                value += k;
            }
            double delta = value - applied;
            applied = value;
            if (delta != 0 && target != null)
            {
                target.localRotation = target.localRotation * Quaternion.Euler(byValue * (float)delta);
            }
        }
    }

    // Plays its appended tweens one after another; its loops loop the whole row.
    public class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();

        internal Sequence()
        {
        }

        internal override double Duration
        {
            get
            {
                double sum = 0;
                foreach (Tween child in children)
                {
                    sum += child.FullDuration;
                }
                return sum;
            }
        }

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            t.parent = this;
            children.Add(t);
            return this;
        }

        internal override bool TargetLost()
        {
            foreach (Tween child in children)
            {
                if (child.TargetLost())
                {
                    return true;
                }
            }
            return false;
        }

        internal override void Render(long k, double t, double cycles)
        {
            double d = Duration;
            double local = loopType == LoopType.Yoyo && k % 2 == 1 ? d - t : t;
            if (d > 0 && !double.IsInfinity(d))
            {
                local = d * Evaluate(ease, Math.Clamp(local / d, 0, 1));
            }
            double childCycles = cycles * EndUnits + (loopType == LoopType.Incremental ? k : 0);
            double offset = 0;
            foreach (Tween child in children)
            {
                double full = child.FullDuration;
                child.Goto(Math.Clamp(local - offset, 0, full), childCycles);
                offset += full;
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();
        static DOTweenDriver driver;

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Add(s);
            return s;
        }

        internal static void Add(Tween t)
        {
            if (driver == null)
            {
                driver = new GameObject("[DOTween]").AddComponent<DOTweenDriver>();
            }
            active.Add(t);
        }

        internal static void Remove(Tween t)
        {
            active.Remove(t);
        }

        internal static void Update(double dt)
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.killed || !active.Contains(t))
                {
                    continue;
                }
                if (t.TargetLost() || !t.Step(dt))
                {
                    t.killed = true;
                    active.Remove(t);
                }
            }
        }
    }

    // The hidden object's component that advances all live tweens once a frame.
    public class DOTweenDriver : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.FastBeyond360)
        {
            Tweener t = new Tweener(target, byValue, duration);
            DOTween.Add(t);
            return t;
        }
    }
}

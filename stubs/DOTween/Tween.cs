// Stands in for DOTween (DG.Tweening): Tween, Tweener, Sequence and the easing curves.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only eight of DOTween's Ease values exist here, with DOTween's numbers; Evaluate below
    /// computes their curves, and Unset and Linear give a straight line.
    /// </summary>
    public enum Ease { Unset = 0, Linear = 1, OutSine = 3, OutQuad = 6, InExpo = 17, OutExpo = 18, InBack = 26, OutBack = 27 }

    public abstract class Tween
    {
        internal float duration, position;
        internal Ease ease = Ease.Unset;
        internal AnimationCurve curve;
        internal bool unscaled, autoKill = true, isRelative, isSpeedBased, active = true, playing = true, started, completed;
        internal Sequence parent;
        internal UnityEngine.Object target;
        internal TweenCallback onComplete;

        protected Tween() { TweenManager.Add(this); }

        internal virtual Ease DefaultEase => Ease.OutQuad;
        internal bool TargetDestroyed => (object)target != null && target == null;

        // Capture start values (after any delay, when first reached); then set the value at a local time.
        internal abstract void Startup();
        internal abstract void ApplyAt(float pos, bool callbacks);

        internal float Fraction(float pos)
        {
            if (duration <= 0f || pos >= duration) return curve != null ? curve.Evaluate(1f) : 1f;
            float t = pos / duration;
            return curve != null ? curve.Evaluate(t) : Evaluate(ease == Ease.Unset ? DefaultEase : ease, t);
        }

        internal static float Evaluate(Ease e, float t)
        {
            const float s = 1.70158f;
            switch (e)
            {
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InExpo: return t == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t == 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                default: return t;
            }
        }

        // Moves to a local time; fires OnComplete once when the end is reached.
        internal void Goto(float pos, bool callbacks = true)
        {
            if (TargetDestroyed) return;
            if (!started) { started = true; Startup(); }
            position = Math.Max(0f, Math.Min(pos, duration));
            ApplyAt(position, callbacks);
            if (position >= duration && !completed)
            {
                completed = true;
                onComplete?.Invoke();
            }
        }

        internal void DoKill()
        {
            active = false;
            TweenManager.Remove(this);
        }
    }

    public abstract class Tweener : Tween { }

    // A tween of one value between a start (read by the getter at startup, or fixed) and an end value.
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter; readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp; readonly Func<T, T, T> add; readonly Func<T, T, float> distance;
        T start, end;

        internal ValueTweener(Func<T> getter, T start, Action<T> setter, T end, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, float> distance)
        {
            this.getter = getter; this.start = start; this.setter = setter; this.end = end; this.duration = duration;
            this.lerp = lerp; this.add = add; this.distance = distance;
        }

        internal override void Startup()
        {
            if (getter != null) start = getter();
            if (isRelative) end = add(start, end);
            if (isSpeedBased && parent == null) duration = duration > 0f ? distance(start, end) / duration : 0f;
        }

        internal override void ApplyAt(float pos, bool callbacks) => setter(lerp(start, end, Fraction(pos)));
    }

    // DOShakePosition: random points around the start local position, ending back on it.
    internal sealed class ShakeTweener : Tweener
    {
        static readonly System.Random rnd = new System.Random();
        readonly Transform tn; readonly Vector3 strength; readonly int vibrato; readonly bool fadeOut;
        Vector3 start; Vector3[] points;

        internal ShakeTweener(Transform tn, float duration, Vector3 strength, int vibrato, bool fadeOut)
        {
            this.tn = tn; target = tn; this.duration = duration; this.strength = strength; this.vibrato = vibrato; this.fadeOut = fadeOut;
            ease = Ease.Linear;
        }

        internal override void Startup()
        {
            start = tn.localPosition;
            int n = Math.Max(2, (int)(vibrato * duration));
            points = new Vector3[n + 1];
            for (int i = 0; i < n; i++)
            {
                float k = fadeOut ? 1f - (float)i / n : 1f;
                points[i] = i == 0 ? Vector3.zero : new Vector3(R() * strength.x * k, R() * strength.y * k, R() * strength.z * k);
            }
            points[n] = Vector3.zero;
        }

        static float R() => (float)(rnd.NextDouble() * 2 - 1);

        internal override void ApplyAt(float pos, bool callbacks)
        {
            float f = Fraction(pos) * (points.Length - 1);
            int i = Math.Max(0, Math.Min((int)f, points.Length - 2));
            Vector3 a = points[i], b = points[i + 1];
            tn.localPosition = start + a + (b - a) * (f - i);
        }
    }

    // DOJump/DOLocalJump: straight x/z, y moving to the end with numJumps arcs of jumpPower on top.
    internal sealed class JumpTweener : Tweener
    {
        readonly Func<Vector3> getter; readonly Action<Vector3> setter; readonly float power; readonly int jumps;
        Vector3 start, end;

        internal JumpTweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float power, int jumps, float duration)
        {
            this.getter = getter; this.setter = setter; this.end = end; this.power = power; this.jumps = Math.Max(1, jumps);
            this.duration = duration; ease = Ease.Linear;
        }

        internal override void Startup()
        {
            start = getter();
            if (parent != null && parent.isRelative) end = start + end;
        }

        internal override void ApplyAt(float pos, bool callbacks)
        {
            float f = Fraction(pos), k = f * jumps * 2;
            int seg = Math.Min((int)k, jumps * 2 - 1);
            float h = k - seg;
            float arc = power * Evaluate(Ease.OutQuad, seg % 2 == 0 ? h : 1f - h);
            Vector3 p = start + (end - start) * f;
            p.y = start.y + (end.y - start.y) * Evaluate(Ease.OutQuad, f) + arc;
            setter(p);
        }
    }

    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; public bool fired; }
        readonly List<Item> items = new List<Item>();
        List<Item> ordered;

        internal override Ease DefaultEase => Ease.Linear;

        internal Sequence Add(float at, Tween t, TweenCallback cb)
        {
            if (t != null)
            {
                t.parent = this;
                TweenManager.Remove(t);
                duration = Math.Max(duration, at + t.duration);
            }
            else duration = Math.Max(duration, at);
            items.Add(new Item { at = at, tween = t, callback = cb });
            return this;
        }

        internal override void Startup() => ordered = items.OrderBy(i => i.at).ToList();

        internal override void ApplyAt(float pos, bool callbacks)
        {
            float p = pos >= duration ? duration : Fraction(pos) * duration;
            foreach (Item i in ordered)
            {
                if (p < i.at && pos < duration) continue;
                if (i.tween != null) { if (!i.tween.completed && i.tween.active) i.tween.Goto(p - i.at, callbacks); }
                else if (!i.fired) { i.fired = true; if (callbacks) i.callback?.Invoke(); }
            }
        }

        internal void KillNested()
        {
            foreach (Item i in items) if (i.tween != null) { i.tween.active = false; (i.tween as Sequence)?.KillNested(); }
        }
    }
}

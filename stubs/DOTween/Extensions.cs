// Stands in for DOTween (DG.Tweening): settings, sequence building, controls and the Transform shortcuts.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { t.curve = animCurve; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (!t.started) t.isRelative = isRelative; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { if (!t.started) t.isSpeedBased = isSpeedBased; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        static bool CanAdd(Sequence s, Tween t) => s.active && !s.started && t != null && t.active && t.parent == null && !t.started;
        public static Sequence Append(this Sequence s, Tween t) => CanAdd(s, t) ? s.Add(s.duration, t, null) : s;
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => CanAdd(s, t) ? s.Add(atPosition, t, null) : s;
        public static Sequence AppendInterval(this Sequence s, float interval) { if (s.active && !s.started) s.duration += interval; return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.active && !s.started ? s.Add(s.duration, null, callback) : s;
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) => s.active && !s.started ? s.Add(atPosition, null, callback) : s;
    }

    public static class TweenExtensions
    {
        // Nested tweens are controlled by their sequence.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active || t.parent != null) return;
            if (complete) t.Complete();
            t.DoKill();
            (t as Sequence)?.KillNested();
        }

        public static void Complete(this Tween t)
        {
            if (t == null || !t.active || t.parent != null) return;
            if (!t.completed) t.Goto(float.MaxValue, false);
            if (t.autoKill) t.Kill(); else t.playing = false;
        }

        public static T Play<T>(this T t) where T : Tween { if (t != null && t.active && t.parent == null && !t.completed) t.playing = true; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener V3(Transform tn, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
            => new ValueTweener<Vector3>(get, default(Vector3), set, end, duration,
                (a, b, f) => a + (b - a) * f, (a, b) => a + b, Vector3.Distance) { target = tn };

        static Tweener F(Transform tn, Func<float> get, Action<float> set, float end, float duration)
            => new ValueTweener<float>(get, 0f, set, end, duration,
                (a, b, f) => a + (b - a) * f, (a, b) => a + b, (a, b) => Math.Abs(b - a)) { target = tn };

        /// <summary>
        /// snapping is ignored here and in the other shortcuts that take it, while DOTween rounds
        /// the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => V3(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => F(target, () => target.position.x, v => { Vector3 p = target.position; p.x = v; target.position = p; }, endValue, duration);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => F(target, () => target.position.y, v => { Vector3 p = target.position; p.y = v; target.position = p; }, endValue, duration);

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
            => F(target, () => target.position.z, v => { Vector3 p = target.position; p.z = v; target.position = p; }, endValue, duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => F(target, () => target.localPosition.x, v => { Vector3 p = target.localPosition; p.x = v; target.localPosition = p; }, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => F(target, () => target.localPosition.y, v => { Vector3 p = target.localPosition; p.y = v; target.localPosition = p; }, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
            => new ValueTweener<Quaternion>(() => target.localRotation, default(Quaternion), v => target.localRotation = v, endValue, duration,
                Quaternion.Slerp, (a, b) => a * b, (a, b) => 0f) { target = target };

        /// <summary>
        /// randomness and snapping are ignored here, while DOTween uses randomness to vary the
        /// direction of each shake.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
            => new ShakeTweener(target, duration, new Vector3(strength, strength, strength), vibrato, fadeOut);

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
            => new ShakeTweener(target, duration, strength, vibrato, fadeOut);

        static Sequence Jump(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float power, int jumps, float duration)
        {
            Sequence s = DOTween.Sequence();
            s.target = target;
            s.ease = Ease.OutQuad;
            return s.Append(new JumpTweener(get, set, end, power, jumps, duration) { target = target });
        }

        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
            => Jump(target, () => target.position, v => target.position = v, endValue, jumpPower, numJumps, duration);

        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
            => Jump(target, () => target.localPosition, v => target.localPosition = v, endValue, jumpPower, numJumps, duration);
    }
}

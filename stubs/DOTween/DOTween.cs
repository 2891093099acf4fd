// Stands in for DOTween (DG.Tweening): DOTween, DOVirtual and the hidden component that runs the tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        internal static void Add(Tween t)
        {
            if (component == null)
            {
                tweens.Clear(); // the player was reset: earlier tweens belong to a finished run
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t) => tweens.Remove(t);

        internal static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !t.playing || t.parent != null) continue;
                try
                {
                    if (t.TargetDestroyed) { t.Kill(); continue; }
                    // Every tween advances here, in Update, by scaled or unscaled delta; real
                    // DOTween can also run tweens in LateUpdate or FixedUpdate by their update
                    // type, which this stub has no path for.
                    t.Goto(t.position + (t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime));
                    if (t.completed) { if (t.autoKill) t.Kill(); else t.playing = false; }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.Kill();
                }
            }
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        void Update() => TweenManager.Update();
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
            => new ValueTweener<float>(null, startValue, v => setter(v), endValue, duration,
                (a, b, f) => a + (b - a) * f, (a, b) => a + b, (a, b) => Math.Abs(b - a));

        public static int KillAll(bool complete = false)
        {
            Tween[] all = TweenManager.tweens.ToArray();
            foreach (Tween t in all) t.Kill(complete);
            return all.Length;
        }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
            => DOTween.To(v => onVirtualUpdate(v), from, to, duration);
    }
}

using System.Collections;
using Spine.Unity;
using UnityEngine;

namespace OBTADOR
{
    /// <summary>
    /// Flash-tints the skeleton on this object: the color fades back to white over the duration,
    /// in unscaled time when asked (game time may be stopped).
    /// </summary>
    public class Spine2DColor : MonoBehaviour
    {
        SkeletonAnimation mSkeletonAnimation;

        public void Initilize()
        {
            mSkeletonAnimation = GetComponent<SkeletonAnimation>();
        }

        public void Sparkle(Color _color, float _duration)
        {
            Sparkle(_color, _duration, false);
        }

        public void Sparkle(Color _color, float _duration, bool _unscaledTime)
        {
            if (mSkeletonAnimation == null || !gameObject.activeInHierarchy)
            {
                return;
            }
            StopAllCoroutines();
            StartCoroutine(CoSparkle(_color, _duration, _unscaledTime));
        }

        IEnumerator CoSparkle(Color _color, float _duration, bool _unscaledTime)
        {
            float _time = 0f;
            while (_time < _duration)
            {
                mSkeletonAnimation.Skeleton.SetColor(Color.Lerp(_color, Color.white, _time / _duration));
                yield return null;
                _time += _unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            }
            mSkeletonAnimation.Skeleton.SetColor(Color.white);
        }
    }
}

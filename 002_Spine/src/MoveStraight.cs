/*
 * Moves its transform in a straight line toward a point at a constant speed and invokes a callback
 * on arrival.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class MoveStraight : MonoBehaviour
{
    public float flySpeed;

    Tweener mTwn;

    private void OnDisable()
    {
        PUtil.KillTween(ref mTwn);
    }

    public void MoveTo(Vector3 _target, Action _onFinish)
    {
        // A new call kills any running move first, so only the latest target's callback fires;
        // with SetSpeedBased, flySpeed is read as units per second.
        PUtil.KillTween(ref mTwn);
        mTwn = transform.DOMove(_target, flySpeed)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                _onFinish.Invoke();
            });
    }
}

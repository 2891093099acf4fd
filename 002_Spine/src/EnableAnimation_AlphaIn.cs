/*
 * Fades an AnimatedAlpha on this object from 0 to 1 over 0.3 seconds with a DOTween float tween.
 * The tween is killed in OnDisable, so it stops writing alpha once the object is turned off.
 */
using UnityEngine;
using DG.Tweening;

public class EnableAnimation_AlphaIn : EnableAnimation
{
    AnimatedAlpha mAnimAlpha;
    Tweener mTwn;

    public void Awake()
    {
        mAnimAlpha = GetComponent<AnimatedAlpha>();
    }

    void OnDisable()
    {
        PUtil.KillTween(ref mTwn);
    }

    public override void PlayAnimation()
    {
        mAnimAlpha.alpha = 0f;

        mTwn = DOVirtual.Float(0f, 1f, 0.3f, OnChangedAlpha);
    }

    void OnChangedAlpha(float _alpha)
    {
        mAnimAlpha.alpha = _alpha;
    }
}

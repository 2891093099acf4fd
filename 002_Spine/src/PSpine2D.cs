/*
 * Plays named Spine animations on track 0 of the assigned SkeletonAnimation and keeps the returned
 * TrackEntry and the animation name for callers.
 */
using UnityEngine;

using DG.Tweening;
using Spine;


/// <summary>
/// 2D Sprite에 에니메이션 시킨다
/// </summary>
public class PSpine2D : MonoBehaviour
{
    /// <summary>
    /// 마지막 애니메이션 상황
    /// </summary>
    public TrackEntry mLastestAnimationState;

    [Header("직적입력")]
    public Spine.Unity.SkeletonAnimation spinAnimator;

    public string mCurrentAnimationName = string.Empty;

    public void Play(string _anim)
    {
        mCurrentAnimationName = _anim;
        mLastestAnimationState = spinAnimator.AnimationState.SetAnimation(0, mCurrentAnimationName, false);
    }

    public void Play(string _anim, bool _loop)
    {
        mCurrentAnimationName = _anim;
        mLastestAnimationState = spinAnimator.AnimationState.SetAnimation(0, mCurrentAnimationName, _loop);
    }

    public float GetCurrentAnimationTime()
    {
        // Returns the full duration of the current animation, not the time elapsed. GetCurrent(0)
        // is null when track 0 has nothing, so an animation must have been set first.
        return spinAnimator.AnimationState.GetCurrent(0).Animation.Duration;
    }
}

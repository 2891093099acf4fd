/*
 * Wraps a Spine SkeletonAnimation on track 0: each Anim method sets one clip and may queue a
 * follow-up, so Hit, for example, plays once and then Idle loops. Init must run before any Anim
 * call, because it looks up the HeroUnit and the SkeletonAnimation in the children. Update
 * advances the skeleton by hand with unscaled time while the game is paused and unscale mode is
 * on, so the unit keeps animating when Time.timeScale is zero.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class UnitAnimator : MonoBehaviour
{
	public const string ANIMATION_IDLE = "Idle";

	public SkeletonAnimation spinAnimator;

	public string mCurrentAnimationName = string.Empty;

	public string mNextAnimationName = string.Empty;

	/// <summary>
	/// Holds the entry queued last: the follow-up when one was added, otherwise the clip set
	/// immediately.
	/// </summary>
	public TrackEntry mLastestAnimationState;

	public bool mIsUnscaleAnimation;

	private HeroUnit unit
	{
		get;
		set;
	}

	public void Init()
	{
		unit = GetComponent<HeroUnit>();
		spinAnimator = GetComponentInChildren<SkeletonAnimation>();
	}

	public void AnimHitted()
	{
		SetAnimation("Hit", false, "Idle", true);
	}

	public void AnimMove()
	{
		SetAnimation("Run", true, string.Empty, false);
	}

	public void AnimIdle()
	{
		SetAnimation("Idle", true, string.Empty, false);
	}

	public void AnimDraw()
	{
		SetAnimation("ManToMan_Draw", false, string.Empty, false);
	}

	public void AnimBlocked()
	{
		SetAnimation("Blocking", false, "Idle", true);
	}

	public void AnimAttack()
	{
		SetAnimation("Attack", false, "Idle", true);
	}

	public void AnimDead()
	{
		SetAnimation("Death", false, string.Empty, false);
	}

	public void AnimCasting()
	{
		SetAnimation("Casting", false, "CastingLoop", true);
	}

	public void AnimSingleBattle()
	{
		SetAnimation("ManToMan", false, string.Empty, false);
	}

	public void AnimSkill()
	{
		SetAnimation("Skill", false, "Idle", true);
	}

	public void AnimSKill2()
	{
		SetAnimation("Skill_2", false, "Idle", true);
	}

	public void SetTimeScale(float _t)
	{
		spinAnimator.timeScale = _t;
	}

	/// <summary>
	/// The loop flag for a follow-up has no effect here, because no follow-up name is given.
	/// </summary>
	public void AnimStun()
	{
		SetAnimation("Stun", true, string.Empty, true);
	}

	private void SetAnimation(string _animationNow, bool _loopForNow, string _animationNext, bool _loopForNext)
	{
		mCurrentAnimationName = _animationNow;
		// Spine's SetAnimation replaces the current entry on track 0 and drops anything queued
		// there.
		mLastestAnimationState = spinAnimator.AnimationState.SetAnimation(0, mCurrentAnimationName, _loopForNow);
		mNextAnimationName = _animationNext;
		if (!mNextAnimationName.Equals(string.Empty))
		{
			// With a delay of 0, Spine starts the queued clip when the first one finishes.
			mLastestAnimationState = spinAnimator.AnimationState.AddAnimation(0, mNextAnimationName, _loopForNext, 0f);
		}
	}

	public float GetCurrentAnimationLength()
	{
		// Reads the entry playing now, the clip just set rather than its queued follow-up; the
		// fight loops wait for this length.
		return spinAnimator.AnimationState.GetCurrent(0).Animation.Duration;
	}

	private void Update()
	{
		// Runs only while paused, so it never advances the skeleton on top of its normal scaled
		// update.
		if (Time.timeScale == 0f && mIsUnscaleAnimation)
		{
			spinAnimator.Update(Time.unscaledDeltaTime);
		}
	}

	public void StopUnscaleAnimation()
	{
		mIsUnscaleAnimation = false;
	}

	public void PlayUnscaleAnimation()
	{
		mIsUnscaleAnimation = true;
	}
}

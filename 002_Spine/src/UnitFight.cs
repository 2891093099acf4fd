/*
 * Base for attack behaviour: Init finds the HeroUnit on the parent transform and subscribes to
 * Spine animation events, turning "atk_now" and "atk_end" into AtkNow and AtkEnd. Subclasses pace
 * attacks through UpdateFightTime and GetIntervalCanFightTime, which share one next-fight
 * timestamp.
 */
using Spine;
using System;
using UnityEngine;

public abstract class UnitFight : MonoBehaviour, IInOut
{
	protected const float NORMAL_ATK_DELAY = 2f;

	private float mNextFightTime;

	public HeroUnit unit
	{
		get;
		set;
	}

	public virtual void Init()
	{
		// This component must sit on a direct child of the HeroUnit's object.
		unit = base.transform.parent.GetComponent<HeroUnit>();
		try
		{
			unit.unitAnimator.spinAnimator.AnimationState.Event += RecieveEvent;
		}
		catch (Exception)
		{
			throw;
		}
	}

	private void RecieveEvent(TrackEntry _trackEntry, Spine.Event _e)
	{
		switch (_e.Data.Name)
		{
		case "atk_now":
			AtkNow();
			break;
		case "atk_end":
			AtkEnd();
			break;
		}
	}

	public abstract void PlayAttackSoundRnd();

	public abstract void Play();

	public abstract void Stop();

	public abstract void AtkNow();

	public abstract void AtkEnd();

	/// <summary>
	/// Seconds left until the next attack is allowed, e.g. next time 10.5 at time 9 gives 1.5; once
	/// that time is reached it returns 0.
	/// </summary>
	protected float GetIntervalCanFightTime()
	{
		if (Time.time >= mNextFightTime)
		{
			return 0f;
		}
		return mNextFightTime - Time.time;
	}

	protected void UpdateFightTime(float _atkTime)
	{
		mNextFightTime = Time.time + _atkTime;
	}
}

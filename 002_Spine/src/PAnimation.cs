/*
 * Defines a common interface for small tween animations and a player that drives them by group.
 * PAnimPlayer collects the PAnim components in its children on Awake. Callers prepare a group with
 * Ready and start it with Play, and the callback fires after the longest play time in that group,
 * measured in real time. The position, scale and alpha animations use DOTween with
 * SetUpdate(true), so they also run while Time.timeScale is zero.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public abstract class PAnim : MonoBehaviour
{
	public PAnimGroup animGroup = PAnimGroup.GroupBringIn;
	public float playTime = 0.3f;

	public abstract void Ready();
	public abstract void Play( Action onFinish);
	public abstract void Stop();
	public abstract void Complete();
}

public class PAnimPlayer : MonoBehaviour
{
	float mBestPlayTime;
	List< PAnim> mAnimations = new List<PAnim>();

	private void Awake()
	{
		// The list is fixed here: animations added later, or on children that are inactive at
		// Awake, are not driven.
		PAnim[] ps = transform.GetComponentsInChildren< PAnim>();

		mBestPlayTime = 0;

		foreach( PAnim p in ps)
		{
			if( p == this)
				continue;

			mAnimations.Add( p);
			if( p.playTime > mBestPlayTime)
				mBestPlayTime = p.playTime;
		}
	}

	public void Ready( PAnimGroup group)
	{
		foreach( PAnim a in mAnimations)
		{
			if( a.animGroup == group)
				a.Ready();
		}
	}

	/// <summary>
	/// Returns the longest playTime in the group, or 0 if the group has none; for example, 0.3 and
	/// 0.5 give 0.5.
	/// </summary>
	public float PlayTime( PAnimGroup animGroup)
	{
		float bestTime = 0;
		foreach( PAnim p in mAnimations)
		{
			if( p.animGroup != animGroup)
				continue;

			if( p.playTime > bestTime)
				bestTime = p.playTime;
		}

		return bestTime;
	}

	public void Play( PAnimGroup group, Action onFinish)
	{
		StartCoroutine( PlayRoutine( group, onFinish));
	}

	IEnumerator PlayRoutine( PAnimGroup group, Action onFinish)
	{
		float bestTime = 0;
		foreach( PAnim a in mAnimations)
		{
			if( a.animGroup != group)
				continue;
			if( a.playTime > bestTime)
				bestTime = a.playTime;

			// Members start without callbacks of their own; completion is signalled only by the
			// wait below.
			a.Play( null);
		}

		// Stop does not cancel this wait, so onFinish still fires after the group's longest time
		// even when the tweens were stopped.
		yield return new WaitForSecondsRealtime( bestTime);

		PUtil.Toss( onFinish);
	}

	/// <summary>
	/// Stops every animation in every group and leaves each one where it is.
	/// </summary>
	public void Stop()
	{
		foreach( PAnim a in mAnimations)
			a.Stop();
	}

	public void Complete( PAnimGroup group)
	{
		foreach( PAnim a in mAnimations)
		{
			if( a.animGroup == group)
				a.Complete();
		}
	}
}

public class PAnimPos : PAnim
{
	public Vector3 start;
	public Vector3 end;
	public Ease animEase = Ease.OutQuad;

	Tweener mTwn;
	Transform mTn;

	void Awake()
	{
		mTn = transform;
	}

	public override void Ready()
	{
		mTn.localPosition = start;
	}

	public override void Play( Action onFinish)
	{
		// Kills any running tween first so replays don't overlap, then snaps to start before
		// tweening to end.
		PUtil.KillTween( ref mTwn);

		Ready();
		mTwn = mTn.DOLocalMove( end, playTime)
					.SetEase( animEase)
					.SetUpdate( true)
					.OnComplete( () =>
					{
						if( onFinish != null)
							onFinish();
					});
	}

	public override void Stop()
	{
		PUtil.KillTween( ref mTwn);
	}
	
	public override void Complete()
	{
		PUtil.KillTween( ref mTwn);
		mTn.localPosition = end;
	}
}

public class PAnimScale : PAnim
{
	public Vector3 start;
	public Vector3 end;
	public Ease animEase = Ease.OutQuad;

	Tweener mTwn;
	Transform mTn;

	void Awake()
	{
		mTn = transform;
	}

	public override void Ready()
	{
		mTn.localScale = start;
	}

	public override void Play( Action onFinish)
	{
		PUtil.KillTween( ref mTwn);

		Ready();
		mTwn = mTn.DOScale( end, playTime)
			.SetEase( animEase)
			.SetUpdate( true)
			.OnComplete( () =>
			{
				if( onFinish != null)
					onFinish();
			});
	}

	public override void Stop()
	{
		PUtil.KillTween( ref mTwn);
	}
	
	public override void Complete()
	{
		PUtil.KillTween( ref mTwn);
		mTn.localScale = end;
	}
}

public class PAnimAlphaUi : PAnim
{
	public float startAlpha;
	public float endAlpha;
	public Ease animEase = Ease.OutQuad;
	
	Tweener mTwn;
	AnimatedAlpha mAnimAlpha;

	void Awake()
	{
		// Uses an AnimatedAlpha already on the object or adds one, so Ready and Play always have a
		// target.
		if( mAnimAlpha == null)
		{
			mAnimAlpha = GetComponent< AnimatedAlpha>();
			
			if(mAnimAlpha == null)
				mAnimAlpha = gameObject.AddComponent< AnimatedAlpha>();
		}
	}

	public override void Ready()
	{
		mAnimAlpha.alpha = startAlpha;
	}

	public override void Play( Action onFinish)
	{
		PUtil.KillTween( ref mTwn);

		Ready();
		// Tweens a plain float and pushes each value into AnimatedAlpha through OnChangedAlpha.
		mTwn = DOVirtual.Float( startAlpha, endAlpha, playTime, OnChangedAlpha)
						.SetUpdate( true)
						.OnComplete( () =>
						{
							if( onFinish != null)
								onFinish();
						});
	}

	public override void Stop()
	{
		PUtil.KillTween( ref mTwn);
	}

	public override void Complete()
	{
		PUtil.KillTween( ref mTwn);
		mAnimAlpha.alpha = endAlpha;
	}

	void OnChangedAlpha( float alpha)
	{
		mAnimAlpha.alpha = alpha;
	}
}

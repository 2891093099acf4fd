/*
 * Open effect that fades AnimatedAlpha linearly from 0 to 1 while sliding tn from local y 100 to
 * zero with an OutBack ease, both over 0.4 seconds. isPlaying stays true until the sequence
 * completes or the object is disabled.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 오픈 연출
/// </summary>
public class UiAnimType1 : UiAnim
{


	private Sequence mSeq;
	private float mPlayTime = 0.4f;

	public AnimatedAlpha animatedAlpha;

	public Transform tn;

	public override bool isPlaying { get; protected set; }

	
	public override void Play()
	{
		SafeAttach();

		isPlaying = true;

		// Any running sequence is killed before the reset, so it cannot overwrite the start
		// values.
		PUtil.KillTween(ref mSeq);

		ReadyAnimation();

		mSeq = DOTween.Sequence();

		// SetUpdate(true) makes the sequence ignore Time.timeScale.
		mSeq.SetUpdate(true);

		mSeq.Insert(
			0f, 
			DOVirtual.Float(0f, 1f, mPlayTime, OnChantedAlpha)
				.SetEase(Ease.Linear));

		mSeq.Insert(
			0f,
			tn.DOLocalMove(Vector3.zero, mPlayTime)
				.SetEase(Ease.OutBack));

		mSeq.OnComplete(OnFinish);
	}

	private void SafeAttach()
	{
		if(animatedAlpha == null)
		{
			animatedAlpha = GetComponent<AnimatedAlpha>();
		}

		if(tn == null)
		{
			tn = transform;
		}
	}

	private void ReadyAnimation()
	{
		animatedAlpha.alpha = 0f;
		tn.localPosition = new Vector3(0f, 100f, 0f);
	}


	private void OnChantedAlpha(float _v)
	{
		animatedAlpha.alpha = _v;
	}



	private void OnFinish()
	{
		isPlaying = false;
	}



	private void OnDisable()
	{
		PUtil.KillTween(ref mSeq);
		isPlaying = false;
	}
}

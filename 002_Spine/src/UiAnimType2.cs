/*
 * Close effect that fades AnimatedAlpha linearly from 1 to 0 over 0.2 seconds, on a sequence that
 * ignores Time.timeScale. isPlaying is true until the fade finishes or the object is disabled.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 닫기 연출
/// </summary>
public class UiAnimType2 : UiAnim
{

	public override bool isPlaying { get; protected set; }
	
	private Sequence mSeq;
	private float mPlayTime = 0.2f;

	public AnimatedAlpha animatedAlpha;

	public override void Play()
	{
		SafeAttach();

		isPlaying = true;

		PUtil.KillTween(ref mSeq);

		ReadyAnimation();

		mSeq = DOTween.Sequence();

		mSeq.SetUpdate(true);

		mSeq.Insert(
			0f, 
			DOVirtual.Float(1f, 0f, mPlayTime, OnChantedAlpha)
				.SetEase(Ease.Linear));

		mSeq.OnComplete(OnFinish);
	}

	private void SafeAttach()
	{
		if(animatedAlpha == null)
		{
			animatedAlpha = GetComponent<AnimatedAlpha>();
		}
	}

	/// <summary>
	/// Nothing needs preparing here, because the tween itself starts the alpha at 1.
	/// </summary>
	private void ReadyAnimation()
	{
		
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
		// Disabling mid-fade kills the sequence and clears isPlaying, so anything waiting on
		// isPlaying stops waiting.
		PUtil.KillTween(ref mSeq);
		isPlaying = false;
	}
}

/*
 * Plays configurable show and hide animations on a UI element using DOTween sequences. BringIn
 * snaps the enabled channels (alpha on mTargetAlpha, position and scale on mTargetBody) to their
 * start values and tweens them together to their end values. DissMiss tweens the enabled channels
 * to their out values. Both use one shared sequence, so starting either one kills the other.
 * isPlaying stays true from the start until the sequence completes or the object is disabled.
 */
using DG.Tweening;
using UnityEngine;

public class PInOutAnimation : MonoBehaviour
{	
	[Header("링크")]
	public Transform mTargetAlpha;
	public Transform mTargetBody;

	public AnimatedAlpha mAnimatedAlpha;

	[Header("알파")]
	public bool useInAlpha;
	public bool useOutAlpha;
	public float mStartAlpha;
	public float mOutAlpha;
	public float mInTimeAlpha = 0.5f;
	public float mOutTimeAlpha = 0.5f;
	public float mEndAlpha = 1.0f;
	public Ease mInEaseAlpha = Ease.Linear;
	public Ease mOutEaseAlpha = Ease.Linear;

	[Header("위치")]
	public bool useInPosition;
	public bool useOutPosition;
	public Vector3 mStartPosition;
	public Vector3 mEndPosition;
	public Vector3 mOutPosition;
	public float mInTimePosition = 0.5f;
	public float mOutTimePosition = 0.5f;
	public Ease mInEasePosition = Ease.OutBack;
	public Ease mOutEasePosition = Ease.InBack;

	[Header("스케일")]
	public bool useInScale;
	public bool useOutScale;
	public float mInTimeScale = 0.5f;
	public float mOutTimeScale = 0.5f;
	public Vector3 mStartScale = new Vector3( 0.0f, 0.0f, 0.0f);
	public Vector3 mEndScale = new Vector3( 1.0f, 1.0f, 1.0f);
	public Vector3 mOutScale = new Vector3( 0.0f, 0.0f, 0.0f);
	public Ease mInEaseScale = Ease.OutBack;
	public Ease mOutEaseScale = Ease.Linear;

	public bool isPlaying { get { return mIsPlaying;}}
	public bool mIsPlaying;
	Sequence mSeqInOut;

	public void Awake()
	{
		// mTargetAlpha must be assigned before Awake, and the AnimatedAlpha found or added here
		// replaces any serialized mAnimatedAlpha.
		mAnimatedAlpha = mTargetAlpha.gameObject.GetComponent<AnimatedAlpha>();
		if( mAnimatedAlpha == null)
			mAnimatedAlpha = mTargetAlpha.gameObject.AddComponent<AnimatedAlpha>();
	}

	public void ResetForBringIn()
	{
		if( useInScale)
		{
			mTargetBody.localScale = mStartScale;
		}

		if( useInPosition)
		{
			mTargetBody.localPosition = mStartPosition;
		}

		if( useInAlpha)
		{
			mAnimatedAlpha.alpha = mStartAlpha;
		}
	}

	public void BringIn()
	{
		PUtil.KillSeq( ref mSeqInOut);

		// With no in channel enabled, nothing is reset and isPlaying is left unchanged.
		if(useInAlpha || useInScale || useInPosition)
		{
			mIsPlaying = true;
			mSeqInOut = DOTween.Sequence();

			ResetForBringIn();

			if(useInAlpha)
			{
				// All tweens are inserted at time 0, so they run in parallel and the sequence
				// lasts as long as the longest channel time.
				mSeqInOut.Insert(0.0f, DOVirtual.Float(mStartAlpha, mEndAlpha, mInTimeAlpha, OnChangedAlpha).SetEase(mInEaseAlpha).SetRelative(false));
			}
		
			if(useInPosition)
			{
				mSeqInOut.Insert(0.0f, mTargetBody.DOLocalMove(mEndPosition, mInTimePosition).SetEase(mInEasePosition).SetRelative(false));
			}
		
			if(useInScale)
			{
				mSeqInOut.Insert(0.0f, mTargetBody.DOScale(mEndScale, mInTimeScale).SetEase(mInEaseScale).SetRelative(false));
			}
		
			// Unscaled update lets the show play while the game is paused through timeScale.
			mSeqInOut.SetUpdate(true).OnComplete(OnFinishBringIn);
		}
	}

	public void DissMiss()
	{
		PUtil.KillSeq( ref mSeqInOut);
	
		if( useOutAlpha || useOutPosition || useOutScale)
		{
			mIsPlaying = true;
			mSeqInOut = DOTween.Sequence();
		
			if( useOutAlpha)
			{
				// The fade starts from mEndAlpha rather than the current alpha, so hiding in the
				// middle of BringIn makes alpha jump, while position and scale continue from where
				// they are.
				mSeqInOut.Insert(0.0f, DOVirtual.Float(mEndAlpha, mOutAlpha, mOutTimeAlpha, OnChangedAlpha).SetEase(mOutEaseAlpha).SetRelative(false));
			}
		
			if( useOutPosition)
			{
				mSeqInOut.Insert(0.0f, mTargetBody.DOLocalMove(mOutPosition, mOutTimePosition).SetEase(mOutEasePosition).SetRelative(false));
			}
		
			if( useOutScale)
			{
				mSeqInOut.Insert(0.0f, mTargetBody.DOScale(mOutScale, mOutTimeScale).SetEase(mOutEaseScale).SetRelative(false));
			}
		
			mSeqInOut.SetUpdate(true).OnComplete(OnFinishDissMiss);
		}
	}
	
	void OnChangedAlpha( float _alpha)
	{
		mAnimatedAlpha.alpha = _alpha;
	}

	void OnFinishBringIn()
	{
		mIsPlaying = false;
	}

	void OnFinishDissMiss()
	{
		mIsPlaying = false;
	}

	void OnDisable()
	{
		// After the kill here OnComplete never runs, so mIsPlaying is cleared directly.
		PUtil.KillSeq( ref mSeqInOut);
		mIsPlaying = false;
	}
}

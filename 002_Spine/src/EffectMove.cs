/*
 * On every enable, moves this transform in local space from startPosition to endPosition after
 * delay seconds, using flyTime and flyEase. When the move completes, it shakes the game camera's
 * body, harder when bigShake is set.
 */
using DG.Tweening;
using UnityEngine;

public class EffectMove : MonoBehaviour
{
	public Vector3 startPosition;

	public Vector3 endPosition;

	public float delay;

	public float flyTime = 1f;

	public Ease flyEase;

	private Sequence mTwn;

	public bool bigShake;

	public void OnEnable()
	{
		PUtil.KillSeq(ref mTwn);
		// The start position is applied before the delay interval, so the object waits at
		// startPosition rather than where it last stopped.
		base.transform.localPosition = startPosition;
		mTwn = DOTween.Sequence();
		mTwn.AppendInterval(delay);
		mTwn.Append(base.transform.DOLocalMove(endPosition, flyTime).SetEase(flyEase).OnComplete(ShakeCamera));
	}

	private void ShakeCamera()
	{
		if (bigShake)
		{
			PGameCam.ins.shakeBody.PlayShakeVerticalPower5();
		}
		else
		{
			PGameCam.ins.shakeBody.PlayShakeVerticalPower3();
		}
	}
}

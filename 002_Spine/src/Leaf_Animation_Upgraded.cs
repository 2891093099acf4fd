/*
 * Plays a pop on target. It scales up to targetScale over 0.4 s while shaking for 0.6 s, then
 * scales back to 1 from 0.4 s over 0.5 s, for 0.9 s in all. Every tween uses unscaled time.
 */
using UnityEngine;
using DG.Tweening;

public class Leaf_Animation_Upgraded : Leaf_Animation {
	public Transform target;
	public Vector3 targetScale = new Vector3( 3f, 3f, 1f );

	private Sequence mSeq;
	private Vector3 mStartPosition;

	void OnDisable() {
		PUtil.KillSeq( ref mSeq );

		target.localScale = Vector3.one;
		target.localPosition = mStartPosition;
	}

	public override void Stop() {
		PUtil.KillSeq( ref mSeq );
		target.localScale = Vector3.one;
	}

	private void Awake() {
		// The rest position is captured once, so replays and OnDisable can undo the shake's
		// offset.
		mStartPosition = target.localPosition;
	}

	public override void Play() {
		if ( target == null ) {
			target = transform;
		}

		PUtil.KillSeq( ref mSeq );
		
		// Resetting the position first clears any offset left by an interrupted shake.
		target.localPosition = mStartPosition;
		
		mSeq = DOTween.Sequence();
		mSeq.SetUpdate( true );
		
		mSeq.Insert( 0, target.DOScale( targetScale, 0.4f ).SetEase( Ease.OutExpo ).SetUpdate( true ) );
		mSeq.Insert( 0, target.DOShakePosition( 0.6f, 20f, 80, 90.0F, false, true ).SetUpdate( true ) );
		mSeq.Insert( 0.4f, target.DOScale( new Vector3(1f, 1f, 1f), 0.5f ).SetEase( Ease.InExpo ).SetUpdate( true ) );
	}
}

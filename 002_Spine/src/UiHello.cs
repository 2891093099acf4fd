/*
 * Runs a greeting popup. BringIn stores a callback, plays the open sound and the in-out animation,
 * and connects the back key and back blind to BtnCancel. DissMiss undoes both and runs the
 * callback after the popup is hidden. A front blind covers the panel for the length of each
 * animation.
 */
using UnityEngine;
using System;
using System.Collections;

public class UiHello : MonoBehaviour {
	public UIPanel uiPanel;
	public Transform body;
	public PInOutAnimation inOutAnimation;

	public static UiHello ins {get; private set;}
	private void Awake() {
		ins = this;
		body.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
	private void OnDestroy() {
		if ( ins == this ) ins = null;
	}
	private Action mOnDissMissEnd;
	public void BringIn(Action _onDissMissEnd) {
		mOnDissMissEnd = _onDissMissEnd;

		gameObject.SetActive(true);
		StartCoroutine( BringInRoutine() );
	}
	private IEnumerator BringInRoutine() {

		PUi.ins.PlayAudioUiOpen();
		// 취소
		PUi.ins.BackKeyOn( uiPanel.depth, BtnCancel );
		PUi.ins.FrontBlindOn( uiPanel.depth, transform );
		PUi.ins.BackBlindOn( transform, BtnCancel, true );

		inOutAnimation.ResetForBringIn();
		// One frame is yielded between ResetForBringIn and BringIn, so the reset pose applies
		// before the in-animation starts.
		yield return null;
		inOutAnimation.BringIn();

		// 대기
		yield return new WaitWhile( ()=> { return inOutAnimation.isPlaying; } );
		
		PUi.ins.FrontBlindOff( transform );


	}
	private void BtnCancel() {
		PUi.ins.PlayAudioClick();
		DissMiss();
	}
	public void DissMiss() {
		StartCoroutine( DissMissRoutine() );
	}
	private IEnumerator DissMissRoutine() {

		PUi.ins.PlayAudioUiClose();
		// 취소
		PUi.ins.BackKeyOff( BtnCancel );
		PUi.ins.BackBlindOff( transform, true );
		PUi.ins.FrontBlindOn( uiPanel.depth, transform );

		inOutAnimation.DissMiss();
		yield return new WaitWhile( ()=> { return inOutAnimation.isPlaying; } );
		PUi.ins.FrontBlindOff( transform );
		
		gameObject.SetActive(false);

		// Deactivation stops coroutines only at their next yield, so the callback still runs here.
		if ( mOnDissMissEnd != null ) {
			mOnDissMissEnd();
		}
	}

	public UILabel lbUserName;
	public UILabel lbTouchStart;
	public void SetUserName( string _str ) {
		lbUserName.text = _str+DicMsg.ToMsg( 20323 );
		SetTouchStartText();
	}
	public void SetTouchStartText() {
		lbTouchStart.text = DicMsg.ToMsg( 20502 );
	}
}

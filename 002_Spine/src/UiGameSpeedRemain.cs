/*
 * Shows the time left on a changed game speed and refreshes lbTime every 0.4 s of real time while
 * visible. Initlized must be called once GameSpeed exists. After that, a speed other than one
 * shows the panel and a return to one hides it.
 */
using UnityEngine;
using System.Collections;

public class UiGameSpeedRemain : MonoBehaviour {
	private	PFSM fsm;
	
	public Transform body;
	public UILabel lbTime;

	public static UiGameSpeedRemain ins {get; private set;}
	private void Awake() {
		ins = this;
		fsm = gameObject.AddComponent<PFSM>();

		body.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
	public void Initlized() {
		GameSpeed.ins.onChanged += OnChangedSpeed;
	}
	private void OnDestroy() {
		if ( ins == this ) ins = null;
		if ( GameSpeed.ins != null ) {
			GameSpeed.ins.onChanged -= OnChangedSpeed;
		}
	}
	public void Try_In_BringIn() {
		if ( !GameSpeed.ins.IsGameSpeedOne() ) {
			In_BringIn_();
		}
	}
	private void In_BringIn_() {
		fsm.ChangeState( EState.BRING_IN, Out_BringIn );
		switch ( fsm.preState ) {
		case EState.BRING_IN:
		case EState.DISS_MISS:
		case EState.NULL:
			gameObject.SetActive ( true );
			UpdateDisplay();
			// Restarting the coroutine keeps a single refresh loop when the panel is brought in
			// while already shown.
			StopAllCoroutines();
			StartCoroutine ( Co_UpdateTime() );
		break;
		}
	}
	private void In_DissMiss() {
		fsm.ChangeState( EState.DISS_MISS, null );
		switch ( fsm.preState ) {
		case EState.BRING_IN:
		case EState.DISS_MISS:
		case EState.NULL:
			gameObject.SetActive ( false );
		break;
		}
	}
	// 나가기가 끝나고
	private void Out_BringIn() {
	}
	private void OnChangedSpeed() {
		if ( GameSpeed.ins.IsGameSpeedOne() ) {
			In_DissMiss();
		}else {
			In_BringIn_();
		}
	}
	private void UpdateDisplay() {
		// Negative remaining time is clamped, so -3 s displays as 0.
		lbTime.text = PUtil.FloatToHourMinSec( Mathf.Max(0,GameSpeed.ins.remainTime) );
	}
	private IEnumerator Co_UpdateTime() {
		while ( true ) {
			UpdateDisplay();
			yield return new WaitForSecondsRealtime(0.4f);
		}
	}
}

/*
 * Pops up a resource-gain message with an opening animation. Closing fires the "close" trigger and
 * deactivates after that clip's length in real time. lbCode picks the text through DicMsg, and a
 * value of 0 leaves the label's existing text.
 */
using UnityEngine;
using System.Collections;

public class UiGetResource : MonoBehaviour {
	private	PFSM fsm;
	
	public Transform body;
	public Animator anim;

	public UILabel lbDesc;
	public string lbstr;
	public int lbCode;

	public static UiGetResource ins {get; private set;}
	private void Awake() {
		ins = this;
		fsm = gameObject.AddComponent<PFSM>();

		if (body == null) {
			body = transform.Find("Body");
		}
		body.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
	private void OnDestroy() {
		if ( ins == this ) ins = null;
	}
	public void In_BringIn() {
		fsm.ChangeState( EState.BRING_IN, Out_BringIn );
		switch ( fsm.preState ) {
		// Bringing the popup in while it is already in BRING_IN closes it instead, so the call
		// acts as a toggle.
		case EState.BRING_IN: In_DissMiss(); break;
		case EState.DISS_MISS:
		case EState.NULL:
			gameObject.SetActive ( true );
			UpdateDisplay();
			anim.SetTrigger ("play");
		break;
		}
	}
	public void In_DissMiss() {
		fsm.ChangeState( EState.DISS_MISS, Out_DissMiss );
		switch ( fsm.preState ) {
		case EState.BRING_IN: StartCoroutine ( Co_DissMiss() ); break;
		}
	}
	private IEnumerator Co_DissMiss() {
		anim.SetTrigger ("close");
		yield return new WaitForSecondsRealtime(PUtil.GetAnimationLength( anim, "close" ) );
		gameObject.SetActive ( false );
	}
	private void Out_DissMiss() {
		// Stopping coroutines here halts a running Co_DissMiss before it reaches SetActive(false).
		StopAllCoroutines();
	}
	// 나가기가 끝나고
	private void Out_BringIn() {
		StopAllCoroutines();
	}
	private void UpdateDisplay() {
		if ( lbCode != 0 ) {
			lbDesc.text = DicMsg.ToMsg( lbCode );
		}
	}
}

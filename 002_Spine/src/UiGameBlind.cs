/*
 * Keeps a blocking blind active while at least one GameObject has asked for it, with mKeys acting
 * as a set of requesters without duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiGameBlind : MonoBehaviour {
	public UIPanel uiPanel;
	public GameObject blind;

	
	public static UiGameBlind ins {get; private set;}
	private void Awake() {
		ins = this;
		uiPanel = gameObject.GetComponent<UIPanel> ();
		blind.SetActive(true);
		gameObject.SetActive(false);
	}
	private void OnDestroy() {
		if ( ins == this ) ins = null;
	}
	public void BringIn( GameObject _go ) {
		// The back-key handler is added only when the panel goes from hidden to shown. Two BringIn
		// calls with different objects need both DissMiss calls before the panel hides.
		if ( !gameObject.activeSelf ) {
			gameObject.SetActive( true );
			// 취소
			PBackKey.ins.AddOnClose( uiPanel.depth, BtnCancel );
		}

		AddKey( _go );
	}
	public void DissMiss( GameObject _go ) {
		RevKey( _go );
		if ( KeyCount() <= 0 ) {
			PBackKey.ins.RemoveOnClose( BtnCancel );
			gameObject.SetActive(false);
		}
	}
	// 취소버튼
	public void BtnCancel() {
	}
	
	
	private int KeyCount() {
		return mKeys.Count;
	}
	private void AddKey( GameObject _go ) {
		if ( mKeys.Contains( _go ) ) return;
		mKeys.Add( _go );
	}
	private void RevKey( GameObject _go ) {
		if ( !mKeys.Contains( _go ) ) return;
		mKeys.Remove( _go );
	}
	// 삭제 키
	private List<GameObject> mKeys = new List<GameObject>();
}

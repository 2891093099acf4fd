/*
 * Cycles through help text from DicHelp. Each entry shows its key, a line break and its joined
 * lines. The text scrolls up 40 units every 2 s of real time, and once it has scrolled far enough
 * the next entry or category replaces it. Co_Desc_Show restarts itself until the object is
 * disabled.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.Collections;

public class UiHelpMessage : MonoBehaviour {
	private UIPanel uiPanel;
	private Transform mBody;
	
	public UILabel lbDesc;

	private string mTextStr;

	public static UiHelpMessage ins {get; private set;}
	private void Awake() {
		ins = this;
		mBody = transform.Find("Body");
		mBody.gameObject.SetActive(true);
		uiPanel = gameObject.GetComponent<UIPanel>();
	}
	private void OnDisable() {
		StopAllCoroutines();
	}
	private void OnDestroy() {
		if ( ins == this ) ins = null;
		StopAllCoroutines();

	}
	public void BringIn() {
		gameObject.SetActive(true);
		BringInRoutine();
	}

	
	private int listIdx = 0;
	private float _temp;
	private int currentIdx = 1;
	private void FindHelpMessage() {

		// Skips the first listIdx entries and uses the next one. If none remains, mTextStr keeps
		// the previous text.
		Dictionary<string, List<string>> tDic = DicHelp.GetName(currentIdx);
		int tIdx = 0;
		foreach ( var item in tDic ) {
			if ( tIdx < listIdx) {
				tIdx++;
				continue;
			}

			mTextStr = item.Key;
			mTextStr += "\n";
			for (int i = 0; i < item.Value.Count; i++) {
				mTextStr += item.Value[i];
			}
			break;
		}

		lbDesc.text = mTextStr;
		lbDesc.transform.localPosition = new Vector3(-240f,15f,0f);

	}
	
	private void BringInRoutine() {
		FindHelpMessage();
		StartCoroutine( Co_Desc_Show() );
	}
	public void onClick() {}
	IEnumerator Co_Desc_Show() {
		bool _isComplete = false;
		yield return new WaitForSecondsRealtime(2f);

		lbDesc.transform.DOLocalMoveY(lbDesc.transform.localPosition.y + 40f, 2f , false).SetUpdate(true).OnComplete( ()=> {
			// Example: with fontSize 30 and height 200, y goes 15, 55, 95, 135, 175. At 175 + 30 =
			// 205 the test passes, so after a 2 s pause the next entry loads and the position
			// resets.
			if ( (lbDesc.transform.localPosition.y + lbDesc.fontSize) >= lbDesc.height) {
				DOTween.To( x => {_temp = x ;},0, 1,2f ).SetUpdate(true).OnComplete( 
					() => {listIdx++;					
						if (listIdx > DicHelp.GetContentSize(currentIdx)) {
							listIdx = 1;
							currentIdx++;
						}
						if (currentIdx > DicHelp.GetSize()) {
							currentIdx = 1;
						}
						FindHelpMessage();
						_isComplete = true;
				} );
			}else {
				_isComplete = true;
			}
		});
		yield return new WaitUntil(()=> _isComplete == true);
		StartCoroutine( Co_Desc_Show() );
		yield break;
	}
}

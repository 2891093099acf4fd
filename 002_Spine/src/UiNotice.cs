/*
 * Singleton popup for server notices. SetData copies the notices and localises the titles. BringIn
 * shows the popup with a dismiss callback and writes each notice not hidden for today and matching
 * the language into one of two labels, chosen by type. If the whole popup was hidden for today,
 * BringIn closes it at once. Closing saves the hide date when the toggle is on, plays a sound,
 * runs the callback and hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiNotice : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared on destroy only if this instance still holds it.
	/// </summary>
	public static UiNotice ins { get; private set; }

	private List<Data_Notice> mList_serverData_notice;
	private System.Action mOnDissMiss;
	private int mNoticeIndex;

	public string today_Not_See;

	public Transform body;
	public UIToggle toggle;
	public UILabel lbNotice;
	public UILabel lbNotice2;

	public UILabel lbNoticeTitle;
	public UILabel lbUpdateTitle;
	public UILabel lbTodayNotSeeTitle;
	public UILabel lbConfirm;

	private string TODAT_NOT_SEE = "TODAT_NOT_SEE_0";


	private void Awake() {
		ins = this;

		body.gameObject.SetActive( true );
		gameObject.SetActive( false );
	}

	private void OnDestroy() {
		if ( ins == this ) {
			ins = null;
		}
	}

	public bool canIshowNotice {
		get {
			// The list exists only after SetData, so this must come after it.
			if ( mList_serverData_notice.Count > 0 ) {
				return true;
			} else {
				return false;
			}
		}
	}

	public void SetData( Data_Notice[] _lsit_serverData_notice ) {
		mList_serverData_notice = new List<Data_Notice>();
		foreach( var item in _lsit_serverData_notice ) {
			mList_serverData_notice.Add( item );
		}
		SetText();
	}

	/// <summary>
	/// Each notice stores its hide date under its own key; it counts as hidden only when that
	/// string equals today's date string.
	/// </summary>
	private bool IsCheck_Today_NotSee( int _id ) {
		var dateNow = PUtil.ToStringDate( System.DateTime.Now );
		var notSeeDate = PlayerPrefs.GetString( "ToDayNotice_NotSee_" + _id, "-1" );
		
		if ( dateNow.Equals( notSeeDate ) ) {
			return true;
		} else {
			return false;
		}
	}

	private void TodayNotSee( int _index ) {
		// The key uses the notice's own index field, not its position in the list.
		var id = mList_serverData_notice[_index].index;
		var dateNow = PUtil.ToStringDate( System.DateTime.Now );
		PlayerPrefs.SetString( "ToDayNotice_NotSee_" + id, dateNow );
		PlayerPrefs.Save();
	}

	public void BringIn( System.Action _onDissMiss ) {
		mOnDissMiss = _onDissMiss;
		gameObject.SetActive( true );
		
		// BringIn resets the position that Btn_Today_NotSee_CurrentIndex reads.
		mNoticeIndex = 0;
		UpdateDisplay();
		
		var todayDate = PUtil.ToStringDate( System.DateTime.Now );
		// BringIn closes at once when the stored date equals today's; BtnOK still runs, so the
		// dismiss callback fires even then.
		today_Not_See = PlayerPrefs.GetString( TODAT_NOT_SEE, System.DateTime.MinValue.ToString() );
		if ( todayDate.Equals( today_Not_See ) ) {
			BtnOK();
		}
	}

	private void UpdateDisplay() {
		lbNotice.text = string.Empty;
		lbNotice2.text = string.Empty;

		for ( int i = 0; i < mList_serverData_notice.Count; i++ ) {
			if ( IsCheck_Today_NotSee( mList_serverData_notice[i].index ) ) {
				continue;
			}
			// 해당하는 언어가 아니면 건너띈다.
			switch ( GameBase.e_LANGUAGE_TYPE ) {
			case E_LANGUAGE_TYPE.KR:
				switch ( mList_serverData_notice[i].language ) {
				case "KR":
					break;
				default:
					continue;
				} break;

			case E_LANGUAGE_TYPE.EN:
				switch (  mList_serverData_notice[i].language ) {
				case "EN":
					break;
				default:
					continue;
				} break;
			}

			// Type 0 goes to lbNotice and every other type goes to lbNotice2, each notice followed
			// by a blank line.
			if (  mList_serverData_notice[i].type == 0 ) {
				lbNotice.text += mList_serverData_notice[i].desc;
				lbNotice.text += "\n\n";
			} else {
				lbNotice2.text += mList_serverData_notice[i].desc;
				lbNotice2.text += "\n\n";
			}
		}
	}

	private bool hasNextNotice {
		get {
			if ( mNoticeIndex < mList_serverData_notice.Count ) {
				return true;
			} else {
				return false;
			}
		}
	}

	private void SetNextNoticeIndex() {
		mNoticeIndex++;
	}

	#region Button

	public void BtnOK() {
		// A ticked toggle stores today's date under TODAT_NOT_SEE, which BringIn compares to skip
		// the whole popup.
		if ( toggle.value ) {
			//오늘은 그만 보기
			
			var todayDate = PUtil.ToStringDate( System.DateTime.Now );
			PlayerPrefs.SetString( TODAT_NOT_SEE, todayDate );
			PlayerPrefs.Save();
		}

		DissMiss();
	}

	public void Btn_Today_NotSee_CurrentIndex() {
		// Hides the notice at the current position for today, then closes like BtnOK.
		TodayNotSee( mNoticeIndex );
		BtnOK();
	}

	#endregion

	private void DissMiss() {
        PUi.ins.PlayAudioUiClose();
        // The callback runs before the popup is deactivated.
        if ( mOnDissMiss != null ) {
			mOnDissMiss();
		}
		
		gameObject.SetActive( false );
	}

	#region UISetting

	public void SetText() {
		lbNoticeTitle.text = DicMsg.ToMsg( EMsg.LBS_NOTICE );
		lbUpdateTitle.text = DicMsg.ToMsg( EMsg.LBS_NOTICE_UPDATE);
		lbTodayNotSeeTitle.text = DicMsg.ToMsg( EMsg.LBS_NOTICE_TODAY_NOT_SEE);
		
		lbConfirm.text = DicMsg.ToMsg( EMsg.LBS_SELECT_BTN_CONFIRM );
	}
	#endregion

}

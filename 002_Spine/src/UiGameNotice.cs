/*
 * Shows or hides a notice marker for a relic, quest or expedition button, chosen by noticeType.
 * Start subscribes once to the matching GameEvent event, then checks the current state. Each check
 * turns the marker on only when the relevant manager exists and reports a positive count, and
 * turns it off otherwise. OnDestroy removes the same handlers.
 */
using UnityEngine;
public class UiGameNotice : MonoBehaviour {
	public GameNoticeType noticeType;
	/// <summary>
	/// Keeps AddEvent and RevEvent paired, so a handler is never added or removed twice in a row.
	/// </summary>
	private bool mActiveEvent = false;
	public GameObject noticeTarget;
	private void Start() {
		AddEvent();
		UpdateNotice();
	}
	private void OnDestroy() {
		RevEvent();
	}
	private void AddEvent() {
		if ( mActiveEvent ) return;
		mActiveEvent = true;
		switch ( noticeType ) {
		case GameNoticeType.RelicBtn: {
			if ( GameEvent.ins != null ) {
				GameEvent.ins.onChangedRelicCatchLevelUpAble += UpdateNotice;
			}
		} break;
		case GameNoticeType.QuestBtn: {
			if ( GameEvent.ins != null ) {
				GameEvent.ins.onQuest_ChangedRewardGainAbleCount += Update_QuestBtn;
			}
		} break;
		case GameNoticeType.ExpeditionBtn: {

			// Only the expedition case creates GameEvent when it is missing. The other cases skip
			// subscribing when no instance exists, which leaves the marker as Start's first check
			// set it.
			if ( GameEvent.ins == null ) GameEvent.Create();

			if ( GameEvent.ins != null ) {
				GameEvent.ins.onChanged_ExpeditionProcess += UpdateNotice_Expedition;
				GameEvent.ins.onRebirthStart += UpdateNotice_Rebirth_Expedition;
			}
		} break;
		}
	}
	private void RevEvent() {
		if ( !mActiveEvent ) return;
		mActiveEvent = false;
		switch ( noticeType ) {
		case GameNoticeType.RelicBtn: {
			if ( GameEvent.ins != null ) {
				GameEvent.ins.onChangedRelicCatchLevelUpAble -= UpdateNotice;
			}
		} break;
		case GameNoticeType.QuestBtn: {
			if ( GameEvent.ins != null ) {
				GameEvent.ins.onQuest_ChangedRewardGainAbleCount -= Update_QuestBtn;
			}
		} break;
		case GameNoticeType.ExpeditionBtn: {
			if ( GameEvent.ins != null ) {
				GameEvent.ins.onChanged_ExpeditionProcess -= UpdateNotice_Expedition;
				GameEvent.ins.onRebirthStart -= UpdateNotice_Rebirth_Expedition;
			}
		} break;
		}
	}
	private void UpdateNotice() {
		AttachNoticeTarget();
		switch ( noticeType ) {
		case GameNoticeType.RelicBtn: UpdateNotice_RelicBtn(); break;
		case GameNoticeType.QuestBtn: Update_QuestBtn(); break;
		case GameNoticeType.ExpeditionBtn: UpdateNotice_Expedition(); break;
		}
	}

	private void Update_QuestBtn() {
		if ( QuestManager.ins == null ) {
			PUtil.SetActive( noticeTarget, false );
			return;
		}
		if ( QuestManager.ins.rewardGainAbleCount > 0 ) {
			PUtil.SetActive( noticeTarget, true );
		}else {
			PUtil.SetActive( noticeTarget, false );
		}
		
	}
	private void UpdateNotice_RelicBtn() {
			// 업그레이드
			if ( RelicManager.ins == null ) {
				PUtil.SetActive( noticeTarget, false );
				return;
			}
			if ( RelicManager.ins.levelUpAbleCount > 0 ) {
				PUtil.SetActive( noticeTarget, true );
			}else {
				PUtil.SetActive( noticeTarget, false );
			}
	}
	private void UpdateNotice_Expedition() {
		
		if ( ExpeditionManager.ins == null ) {
			PUtil.SetActive( noticeTarget, false );
			return;
		}
		
		// The null check is on the ExpeditionManager instance, but the count is read as a static
		// member.
		if ( ExpeditionManager.expeditionAbleCount > 0 ) {
			PUtil.SetActive( noticeTarget, true );
		}else {
			PUtil.SetActive( noticeTarget, false );
		}
	}
	/**
	 * 전직 탐험 횟수 체크용
	 */
	private void UpdateNotice_Rebirth_Expedition( int _rebirthCnt ) {
		if ( DataManager.ins.rebirthCount >= 5 && DataManager.ins.rebirthCount < 5 + DicExpedition.dicData.Count * 5 ) {
		}
	}
	
	/// <summary>
	/// Falls back to this GameObject when no noticeTarget was assigned, so the marker toggles the
	/// button itself.
	/// </summary>
	private void AttachNoticeTarget() {
		if ( noticeTarget == null ) {
			noticeTarget = gameObject;
		}
	}
}

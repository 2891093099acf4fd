/*
 * Drives one piece of the dungeon UI, chosen by updateType. UpdateDisplay takes an int, stores it
 * and dispatches to one routine. The int is a dungeon key for most lookups and a count for
 * FIRE_NUMBER. That routine writes a label, sprite, object set or colliders from the dungeon
 * tables and the ticket, day and dungeon managers. Five types keep themselves current: the
 * remaining-time type redraws every real second through a coroutine, and the ticket and blind
 * types redraw with the stored int on GameEvent.onChangedDay. OnDisable tears this down, and
 * OnEnable replays the stored int to restore it, but only once UpdateDisplay has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// AntDungeon.UpdateDisplay switches on this value. Only TICKET_COUNT, SWITCH_TICKET_HAVE, the two
/// BLIND types and TICKET_RECHARGE_REMAIN_TIME keep refreshing after the first draw; the others
/// draw once per call.
/// </summary>
public enum AntDungeonUpdateType
{
	/// <summary>
	/// update ban position name
	/// </summary>
	BAN_POSITION		,


	/// <summary>
	/// 보스 얼굴 표시
	/// </summary>
	FACE_BODY			,


	/// <summary>
	/// 지옥불 단계 *****
	/// </summary>
	FIRE_NUMBER		,


	/// <summary>
	/// 필요 입장권 갯수 text
	/// </summary>
	TICKET_COUNT		,


	/// <summary>
	/// 입장권이 있는경우에만 active
	/// </summary>
	SWITCH_TICKET_HAVE	,


	/// <summary>
	/// 해당 요일이 되지 않은 경우 blind 처리
	/// </summary>
	BLIND_NOT_OPEN_DAY	,


	/// <summary>
	/// 새 던전에 들어가보기까지 혹은 오늘 종지부를 찍었는지 확인
	/// </summary>
	BLIND_NOT_INTO_SUBJUGATION	,


	/// <summary>
	/// ***
	/// 입장권 충전까지 남은 시간
	/// </summary>
	TICKET_RECHARGE_REMAIN_TIME	,


	/// <summary>
	/// 입장권 3회 충전하는 비용
	/// </summary>
	TICKET_JEM_COST		,


	/// <summary>
	/// 입장권 4회 충전에 필요한 젬
	/// </summary>
	TICKET_JEM_COST_SUB	,


	/// <summary>
	/// result board 에서 결과 타이틀에 대한 업데이트
	/// </summary>
	TITLE_GRADE		,


	/// <summary>
	/// result board에서 종결지을 던전의 설명 업데이트
	/// </summary>
	DESC_END_GRADE	,


	/// <summary>
	/// result board에서 던전 보상 단위
	/// </summary>
	REWARD_COUNT		,


	/// <summary>
	/// result board 던전 보상 item
	/// </summary>
	REWARD_ITEM_BOX	,


	/// <summary>
	/// 던전 몇차 클리어 하고 얼마만큼의 보상을 받는중인지에 대한 설명
	/// </summary>
	DESC_REWARD_GET	,



	/// <summary>
	/// 던전 몇차 클리어하고 몇배의 보상을 받았는지
	/// </summary>
	REWARD_DOUBLE_JEM	,
}

public class AntDungeon : MonoBehaviour
	, IUpdateDisplay
{
	/// <summary>
	/// Public field that selects the branch run by UpdateDisplay, StartAutoUpdateDisplay,
	/// StopAutoUpdateDisplay and OnChangedDay.
	/// </summary>
	public AntDungeonUpdateType updateType;

	/// <summary>
	/// When this is unassigned, the ticket and remaining-time types fall back to a UILabel on this
	/// object, while the result-board types simply skip the write.
	/// </summary>
	public UILabel lbTarget;
	/// <summary>
	/// goTrue holds the fire-step children for FIRE_NUMBER, the AntItemBox for REWARD_ITEM_BOX, and
	/// the has-ticket view for SWITCH_TICKET_HAVE, with goFalse as the no-ticket view.
	/// </summary>
	public GameObject goTrue;
	public GameObject goFalse;

	/// <summary>
	/// Set by the first UpdateDisplay. Until then OnEnable does not redraw and
	/// StartAutoUpdateDisplay returns at once, because no value has been stored.
	/// </summary>
	bool mInitlized;

	/// <summary>
	/// goBlind is decided by BLIND_NOT_INTO_SUBJUGATION; goBlind2 covers the widget on days the
	/// dungeon is closed.
	/// </summary>
	public GameObject goBlind;
	public GameObject goBlind2;

	/// <summary>
	/// Enabled on open days and disabled on closed days; null entries are allowed and skipped.
	/// </summary>
	public Collider2D[] buttonCollider;

	public UISprite stTarget;

    /// <summary>
    /// True while the coroutine or the onChangedDay handler is active. It stops repeated
    /// UpdateDisplay calls from subscribing twice and tells StopAutoUpdateDisplay there is
    /// something to undo.
    /// </summary>
    bool mStartedEvent;

    /// <summary>
    /// Last int given to UpdateDisplay, reused by OnEnable and OnChangedDay. The -1 start value is
    /// never drawn, because OnEnable waits for mInitlized.
    /// </summary>
    int mCatchedValue = -1;

	// Use this for initialization
	void Start () {
		// OnEnable already ran before Start, so this repeats the check; if UpdateDisplay was
		// called in between, the display is redrawn here.
		OnEnable();
	}

	void OnEnable()
	{
		if( mInitlized )
			UpdateDisplay(mCatchedValue);
	}

	void OnDisable()
	{
		// OnEnable restores the coroutine or subscription by going back through UpdateDisplay.
		StopAutoUpdateDisplay();
	}
	
	public void UpdateDisplay(int _n)
	{
		//초기화완료
		mInitlized = true;

        // Stored before the dispatch so that day-change and re-enable redraws use the same int.
        mCatchedValue = _n;

        switch(updateType)
		{
		case AntDungeonUpdateType.BAN_POSITION:
			UpdateDisplay_BanPosition(_n);
			break;
		case AntDungeonUpdateType.FACE_BODY:
			UpdateDisplay_FaceBody(_n);
			break;
		case AntDungeonUpdateType.FIRE_NUMBER:
			UpdateDisplay_FireNumber(_n);
			break;
		case AntDungeonUpdateType.TICKET_COUNT:
			UpdateDisplay_TicketCount(_n);
			StartAutoUpdateDisplay();
			break;
		case AntDungeonUpdateType.SWITCH_TICKET_HAVE:
			UpdateDisplay_TicketHave(_n);
			StartAutoUpdateDisplay();
			break;
		case AntDungeonUpdateType.BLIND_NOT_OPEN_DAY:
			UpdateDisplay_BlindNotOpenDay(_n);
			StartAutoUpdateDisplay();
			break;
		case AntDungeonUpdateType.BLIND_NOT_INTO_SUBJUGATION:
			UpdateDisplay_BlindNotOpen_TodayReport(_n);
			StartAutoUpdateDisplay();
			break;
		case AntDungeonUpdateType.TICKET_RECHARGE_REMAIN_TIME:
			UpdateDisplay_TicketRechargeRemainTime();
			StartAutoUpdateDisplay();
			break;
		case AntDungeonUpdateType.TICKET_JEM_COST:
			UpdateDisplay_TicketJemCost();
			break;
		case AntDungeonUpdateType.TICKET_JEM_COST_SUB:
			UpdateDisplay_TicketJemCost_Sub();
			break;
		case AntDungeonUpdateType.TITLE_GRADE:
			UpdateDisplay_TitleGrade();
			break;
		case AntDungeonUpdateType.DESC_END_GRADE:
			UpdateDisplay_DescEndGrade();
			break;
		case AntDungeonUpdateType.REWARD_COUNT:
			UpdateDisplay_RewardCount();
			break;
		case AntDungeonUpdateType.REWARD_ITEM_BOX:
			UpdateDisplay_RewardItemBox();
			break;
		case AntDungeonUpdateType.DESC_REWARD_GET:
			UpdateDisplay_DescRewardGet();
			break;
		case AntDungeonUpdateType.REWARD_DOUBLE_JEM:
			UpdateDisplay_RewardDoubleJem();
			break;
      
        }
	}

	void UpdateDisplay_BanPosition(int _n)
	{
		AttachLabel();
		// Reads the first entry stored for this dungeon key and puts its position name into a
		// message template.
		int _pos = DicDungeon.dicData[_n][0].ban_position;

		lbTarget.text = string.Format(DicMsg.ToMsg(20331), IxvedexDesc.PositionName(_pos));
	}

	void UpdateDisplay_FaceBody(int _n)
	{
		AttachSprite();

		int _bossID = DicDungeon.dicData[_n][0].boss;

		stTarget.spriteName = DicHero.GetFaceIconWithBody(_bossID);
	}

	void UpdateDisplay_FireNumber(int _n)
	{
		//_n : 1 ~ 4 real number
		//goTrue.
		for(int i=0;i<4;i++)
		{
			// Children of goTrue named "1" to "4" are shown for steps below _n. With _n = 2, "1"
			// and "2" are active and "3" and "4" are hidden; _n ≤ 0 hides all of them and _n ≥ 4
			// shows all of them.
			Transform _tn = goTrue.transform.Find( (i+1).ToString() );
			if(i < _n)
				PUtil.SetActive( _tn.gameObject, true );
			else
				PUtil.SetActive( _tn.gameObject, false );
		}

		// Re-lays out the grid after the visibility changes.
		goTrue.GetComponent<UIGrid>().Reposition();
	}

	void UpdateDisplay_TicketCount(int _n)
	{
		AttachLabel();
		// Owned tickets over a fixed 5, so 3 tickets gives "3/5"; _n is not read.
		lbTarget.text = string.Format("{0}/{1}", TicketManager.ins.GetDungunTicket(), 5);
	}

	void UpdateDisplay_TicketHave(int _n)
	{
		// Zero or negative tickets show only goFalse; any positive count shows only goTrue.
		if( TicketManager.ins.GetDungunTicket() <= 0 )
		{
			//false only
			PUtil.SetActive(goFalse, true);
			PUtil.SetActive(goTrue, false);
		}
		else
		{
			//true only
			PUtil.SetActive(goFalse, false);
			PUtil.SetActive(goTrue, true);
		}
	}

	void UpdateDisplay_TicketRechargeRemainTime()
	{
		AttachLabel();

		// Drawn once from UpdateDisplay, then every second by Routine_TicketRechargeRemainTime.
		lbTarget.text = PUtil.FloatToHourMinSec(OneDayManager.ins.remainSecOfDay);
	}

	void UpdateDisplay_TicketJemCost()
	{
		AttachLabel();

		lbTarget.text = TicketManager.ins.GetDungeonTicketJem().ToString();
	}

	void UpdateDisplay_TicketJemCost_Sub()
	{
		AttachLabel();

		lbTarget.text = TicketManager.ins.GetDungeonTicketJem().ToString();
	}

	void UpdateDisplay_TitleGrade()
	{
		// The result-board types read static DungeonManager fields and have no label fallback.
		if( lbTarget != null )
			lbTarget.text = string.Format(DicMsg.ToMsg(20334), DungeonManager.currentDungeonGrade);
	}

	void UpdateDisplay_DescEndGrade()
	{
		if( lbTarget != null )
			lbTarget.text = string.Format(DicMsg.ToMsg(20335), DungeonManager.currentDungeonGrade);
	}

	void UpdateDisplay_RewardCount()
	{
		if( lbTarget != null )
			lbTarget.text = "x" + DungeonManager.rewardCount;
	}

	void UpdateDisplay_RewardItemBox()
	{
		if( goTrue != null )
		{
			AntItemBox _itemBox = goTrue.GetComponent<AntItemBox>();
			_itemBox.UpdateItem(DungeonManager.rewardType, DungeonManager.rewardId);
		}
	}

	void UpdateDisplay_DescRewardGet()
	{
		if( lbTarget != null )
			lbTarget.text = string.Format(DicMsg.ToMsg(20336), DungeonManager.currentDungeonGrade
			                              , IxvedexName.GetItemName(DungeonManager.rewardType, DungeonManager.rewardId)
			                              , DungeonManager.rewardCount);
	}

	void UpdateDisplay_RewardDoubleJem()
	{
		if( lbTarget != null )
			lbTarget.text = DungeonManager.rewardGain2MultiJem.ToString();
	}

	void UpdateDisplay_BlindNotOpenDay(int _n)
	{
		//오늘 들어갈 수 없는 날인지
		if( DungeonManager.ins.IsOpenDayByID(_n) )
		{
			//들어갈 수 있는 날이다
			PUtil.SetActive(goBlind, false);
			PUtil.SetActive (goBlind2, false);
			foreach(var _each in buttonCollider )
			{
				//이쪽에서 on, off 시키는 collider가 null인 경우가 있어서 체크후 정밀한 작업을 한다.
				if( _each != null )
					_each.enabled = true;
			}
		}
		else
		{
			//들어갈 수 없는 날이다
			PUtil.SetActive(goBlind, false);
			PUtil.SetActive (goBlind2, true);
			foreach(var _each in buttonCollider )
			{
				if( _each != null )
					_each.enabled = false;
			}
		}
	}

	void UpdateDisplay_BlindNotOpen_TodayReport(int _n)
	{
		// Runs first so that covers and colliders match the open-day state and goBlind starts off;
		// the check below can then only turn it on.
		UpdateDisplay_BlindNotOpenDay(_n);

		//오늘 들어갈 수 없는데, 종지부를 찍은적이있는지 확인한다.
		if( DungeonManager.ins.IsOpenDayByID(_n) )
		{
			// On an open day, a last-stage value of 0 for this key shows goBlind and any other
			// value hides it. On closed days goBlind stays off.
			if( DataManager.ins.Get_Dungeon_Last_Stage(_n) == 0 )
				PUtil.SetActive(goBlind, true);
			else
				PUtil.SetActive(goBlind, false);
		}
	}

	void AttachLabel()
	{
		if(lbTarget == null )
			lbTarget = GetComponent<UILabel>();
	}

	void AttachSprite()
	{
		if( stTarget == null )
			stTarget = GetComponent<UISprite>();
	}

    void StartAutoUpdateDisplay()
    {
        //판단 여지가 필요하다.
        //잘못된 타입으로 정의한 경우 이쪽에서 체크되지않는다.
        if (!mInitlized)
            return;
		if(!gameObject.activeInHierarchy)
			return;

        if (mStartedEvent)
            return;

        switch (updateType)
        {
            //time.
            case AntDungeonUpdateType.TICKET_RECHARGE_REMAIN_TIME:
                mStartedEvent = true;
                StartCoroutine(Routine_TicketRechargeRemainTime());
                break;

            //one day event
            case AntDungeonUpdateType.SWITCH_TICKET_HAVE:
                // The flag is set only when GameEvent.ins exists, so a later UpdateDisplay tries
                // to subscribe again.
                if (GameEvent.ins != null)
                {
                    mStartedEvent = true;
                    GameEvent.ins.onChangedDay += OnChangedDay;
                }
                break;

            //one day event
            case AntDungeonUpdateType.TICKET_COUNT:
                if (GameEvent.ins != null)
                {
                    mStartedEvent = true;
                    GameEvent.ins.onChangedDay += OnChangedDay;
                }

                break;
            case AntDungeonUpdateType.BLIND_NOT_OPEN_DAY:
                if (GameEvent.ins != null)
                {
                    mStartedEvent = true;
                    GameEvent.ins.onChangedDay += OnChangedDay;
                }

                break;
            case AntDungeonUpdateType.BLIND_NOT_INTO_SUBJUGATION:
                if (GameEvent.ins != null)
                {
                    mStartedEvent = true;
                    GameEvent.ins.onChangedDay += OnChangedDay;
                }
                break;
        }
    }

    void StopAutoUpdateDisplay()
    {
        if (!mStartedEvent)
            return;
        // Cleared before the switch so that the next StartAutoUpdateDisplay can subscribe again.
        mStartedEvent = false;
        switch (updateType)
        {
            //time.
            case AntDungeonUpdateType.TICKET_RECHARGE_REMAIN_TIME:
                // The remaining-time routine is the only coroutine this component starts.
                StopAllCoroutines();
                break;

            //one day event
            case AntDungeonUpdateType.SWITCH_TICKET_HAVE:
                if (GameEvent.ins != null)
                {
                    GameEvent.ins.onChangedDay -= OnChangedDay;
                }
                break;

            //one day event
            case AntDungeonUpdateType.TICKET_COUNT:
                if (GameEvent.ins != null)
                {
                    GameEvent.ins.onChangedDay -= OnChangedDay;
                }

                break;
            case AntDungeonUpdateType.BLIND_NOT_OPEN_DAY:
                if (GameEvent.ins != null)
                {
                    GameEvent.ins.onChangedDay -= OnChangedDay;
                }

                break;
            case AntDungeonUpdateType.BLIND_NOT_INTO_SUBJUGATION:
                if (GameEvent.ins != null)
                {                   
                    GameEvent.ins.onChangedDay -= OnChangedDay;
                }
                break;
        }
    }

    /// <summary>
    /// Calls the draw routine directly with the stored int, so no new subscription is attempted.
    /// </summary>
    void OnChangedDay()
    {
        switch (updateType)
        {
            //one day event
            case AntDungeonUpdateType.SWITCH_TICKET_HAVE:
                UpdateDisplay_TicketHave(mCatchedValue);
                break;

            //one day event
            case AntDungeonUpdateType.TICKET_COUNT:
                UpdateDisplay_TicketCount(mCatchedValue);
                break;
            case AntDungeonUpdateType.BLIND_NOT_OPEN_DAY:
                UpdateDisplay_BlindNotOpenDay(mCatchedValue);
                break;
            case AntDungeonUpdateType.BLIND_NOT_INTO_SUBJUGATION:
                UpdateDisplay_BlindNotOpen_TodayReport(mCatchedValue);
                break;
        }
    }

    IEnumerator Routine_TicketRechargeRemainTime()
    {
        while(true)
        {
            // Waits first because UpdateDisplay has already drawn the current value; the realtime
            // wait keeps ticking when Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(1);

            //1초마다 remian time 으로 업데이트
            UpdateDisplay_TicketRechargeRemainTime();
        }
    }
}

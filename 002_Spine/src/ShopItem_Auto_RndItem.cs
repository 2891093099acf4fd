/*
 * Runs a daily present timer. While the PFSM is ON and a PCountDown is running, each new real date
 * can roll one random present, which the player claims with GainPresent. In_Start, called after
 * Load, subscribes to the day-change and countdown-end events, then goes ON with the saved
 * remaining time or OFF without one. A present is rolled on entering ON or on a day change, but
 * only if the last claim day is not today and no unclaimed present is pending. Claiming records
 * today, so at most one present is claimed per date. The countdown end turns the timer OFF and
 * leaves a pending present in place.
 */
using UnityEngine;

public class ShopItem_Auto_RndItem : MonoBehaviour {
	// ========== Keys
	const string KEY_LAST_GAIN_DAY = "key_autoRndtiem_lastGainDay3";
	const string KEY_REMAINTIME = "key_autoRndItem_remainTime1";
	const string KEY_AUTOITEM_PRESENT_ITEMTYPE = "key_autoRndItem_presentItemType1";
	const string KEY_AUTOITEM_PRESENT_ITEMID = "key_autoRndItem_presentItemId1";
	const string KEY_AUTOITEM_PRESENT_ITEMCOUNT = "key_autoRndItem_presentItemCount1";
	// ========== Callback
	public event System.Action onChangedState = () => { };
	// ========== Fsm
	PFSM fsm;
	// ========== CountDown
	PCountDown mCountDown;
	/// <summary>
	/// Holds the remaining seconds read by Load; In_Start goes ON only when this is above zero.
	/// </summary>
	float mLastSavedRemainTime;
	// ========== Event
	bool mActiveEvent;
	/// <summary>
	/// Holds the date of the last claim in PRealDate.ToYYMMDD form; HasNewPresent compares it with
	/// today's.
	/// </summary>
	string lastGainDay = string.Empty;
	// ========== 선물
	ItemType present_itemType;
	int present_itemId;
	int present_itemCount;
	// ========== Ins
	public static ShopItem_Auto_RndItem ins { get; private set; }
	// ========================================

	void Awake() {
		ins = this;
		fsm = PFSM.Get(gameObject, true);
		mCountDown = PCountDown.Get(gameObject);
	}

	void OnDestroy() {
		In_Destroy();
		if (ins == this)
			ins = null;
	}

	void In_Destroy() {
		fsm.ChangeState(EState.DESTROY);
		RevEvent();
	}
	// ========== control
	public void In_Start() {
		if (fsm.currentState == EState.NULL) {
			// Leaving NULL here makes any later In_Start call do nothing.
			fsm.ChangeState(EState.START);

			AddEvent();
			if (HasRemainTimeLastSaved()) {
				In_On(mLastSavedRemainTime);
			} else {
				In_Off();
			}
		}
	}

	void In_On(float _time) {
		if (fsm.currentState == EState.START || fsm.currentState == EState.OFF) {
			// The state must be ON before HasNewPresent runs, because that check requires isOn.
			fsm.ChangeState(EState.ON);
			mCountDown.CountDown(_time);
			if (HasNewPresent()) {
				SetPresnet();
			}

			onChangedState();
		}
	}

	void In_Off() {
		if (fsm.currentState == EState.START || fsm.currentState == EState.ON) {
			fsm.ChangeState(EState.OFF);
			onChangedState();
		}
	}
	// ========== can
	bool HasRemainTimeLastSaved() {
		return mLastSavedRemainTime > 0f;
	}

	bool HasNewPresent() {
		// All three conditions must hold: the date differs from the last claim, the timer is ON,
		// and no present is waiting.
		if (!lastGainDay.Equals(PRealDate.ToYYMMDD())) {
			if (isOn) {
				if (!hasPresent) {
					return true; // 새로운 날이고 On 상태이고 받지 않은 선물이 없다면 새로운 선물 도착!
				}
			}
		}

		return false;
	}
	// ========== Event
	void AddEvent() {
		if (!mActiveEvent) {
			mActiveEvent = true;

			GameEvent.ins.onChangedDay += OnChangedDay;

			mCountDown.onEnd += OnEndCountDown;
		}
	}

	void RevEvent() {
		if (mActiveEvent) {
			mActiveEvent = false;

			// The null checks cover teardown where the event source or the countdown is already
			// gone.
			if (GameEvent.ins != null) {
				GameEvent.ins.onChangedDay -= OnChangedDay;
			}

			if (mCountDown != null) {
				mCountDown.onEnd -= OnEndCountDown;
			}
		}
	}
	// ========== 
	void OnEndCountDown() {
		In_Off();
	}

	void OnChangedDay() {
		if (HasNewPresent()) {
			SetPresnet();
			onChangedState();
		}
	}
	// ========== save
	public void Save(PSaveKit _kit) {
		_kit.SetInt(KEY_AUTOITEM_PRESENT_ITEMTYPE, (int)present_itemType);
		_kit.SetInt(KEY_AUTOITEM_PRESENT_ITEMID, present_itemId);
		_kit.SetInt(KEY_AUTOITEM_PRESENT_ITEMCOUNT, present_itemCount);

		_kit.SetString(KEY_LAST_GAIN_DAY, lastGainDay);
		_kit.SetFloat(KEY_REMAINTIME, mCountDown.remainTime);
	}

	public void Load(PSaveKit _kit) {
		present_itemType = (ItemType)_kit.GetInt(KEY_AUTOITEM_PRESENT_ITEMTYPE);
		present_itemId = _kit.GetInt(KEY_AUTOITEM_PRESENT_ITEMID);
		present_itemCount = _kit.GetInt(KEY_AUTOITEM_PRESENT_ITEMCOUNT);

		lastGainDay = _kit.GetString(KEY_LAST_GAIN_DAY, string.Empty);
		mLastSavedRemainTime = _kit.GetFloat(KEY_REMAINTIME);
	}

	void ClearPresentInfo() {
		present_itemType = ItemType.Null;
		present_itemId = 0;
		present_itemCount = 0;
	}
	// ========================================
	public void SetPresnet() {
		// Picks one entry uniformly. Random.Range with ints excludes the upper bound, so with 4
		// types the index is 0 to 3, and type and count are read from the two parallel lists at
		// that same index.
		InfoShopAuto _auto = DicShopAuto.GetAnyItem(ItemType.Auto_RndItem);

		int length = _auto.listAutoRndItemsType.Count;

		int _unitvalue = UnityEngine.Random.Range(0, length);

		present_itemType = _auto.listAutoRndItemsType[_unitvalue];
		present_itemCount = _auto.listAutoRndItemsCount[_unitvalue];

		// Relic presents also need a concrete relic id; other types use id 0.
		if (present_itemType == ItemType.Relic || present_itemType == ItemType.RelicRandom) {
			// 유물일때...

			present_itemId = RelicManager.ins.GetRelicRandom();
		} else {
			present_itemId = 0;
		}
	}

	public void GainPresent() {

		if (hasPresent) {

			IxvedexReward.GiveItem(present_itemType, present_itemId, present_itemCount);
			UiItemsGet.ins.In_BringIn(Data_Item.Make(present_itemType, present_itemId, present_itemCount));

			// Recording today blocks new presents until the date changes, and clearing the present
			// lets HasNewPresent pass again at that point.
			UpdateLastGainDay();
			ClearPresentInfo();
			onChangedState();

		}
	}

	void UpdateLastGainDay() {
		lastGainDay = PRealDate.ToYYMMDD();
	}

	// ==========
	public bool hasPresent { get { return !(present_itemType == ItemType.Null); }}
	public bool isOn { get { return fsm.currentState == EState.ON; }}
	// ==========
	public void AddTimeSecond(float _time) {
		if (isOn) {
			if (mCountDown.isCountDown) {
				mCountDown.PlusEndTime(_time);
			}
		} else {
			// In_On runs only from START or OFF, so before In_Start, while the state is NULL, this
			// call has no effect.
			In_On(_time); // 비활성화 되어있으면 새로 시작
		}
	}

	public float remainTime { get { return mCountDown.remainTime; }}

}

/*
 * Tracks each quest's progress, reward and reset timer, and lets the player claim rewards or spend
 * jewels to skip waiting. It persists everything as eight parallel dictionaries keyed by quest
 * index, each saved under its own key. Load must run before Initlize: Load reads the dictionaries
 * and fills defaults for every quest in the quest table, and Initlize turns them into QuestItem
 * objects and prepares each one according to its state. Save copies the live QuestItem values back
 * into the dictionaries through PushData before writing them. The count of claimable rewards is
 * recalculated whenever a quest reports a state change.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class QuestManager : MonoBehaviour
{
    /// <summary>
    /// Guards AddEvent and RemoveEvent so the state-change handler is subscribed at most once and
    /// is removed only if it was added.
    /// </summary>
    bool mActiveEvent = false;

    #region QuestItem
    /// <summary>
    /// Each constant is the save key for the dictionary declared under it; renaming a key makes
    /// existing saves fall back to the defaults set in Load.
    /// </summary>
    const string QUEST_START_TIME = "QUEST_START_TIME1";
	Dictionary<int, string> mQuestStartTime = new Dictionary<int, string>();

	const string QUEST_STATE = "QUEST_STATE1";
	Dictionary<int, QuestState> mQuestState = new Dictionary<int, QuestState>();

	const string QUEST_TARGET_VALUE = "QUEST_TARGET_VALUE1";
	Dictionary<int, int> mQuestTargetValue = new Dictionary<int, int>();

	const string QUEST_CURRENT_VALUE = "QUEST_CURRENT_VALUE1";
	Dictionary<int, int> mQuestCurrentValue = new Dictionary<int, int>();

	const string QUEST_REWARD_TYPE = "QUEST_REWARD_TYPE1";
	Dictionary<int, ItemType> mQuestRewardType = new Dictionary<int, ItemType>();

	const string QUEST_REWARD_ID = "QUEST_REWARD_ID1";
	Dictionary<int, int> mQuestRewardId = new Dictionary<int, int>();

    const string QUEST_REWARD_COUNT = "QUEST_REWARD_COUNT1";
    Dictionary<int, int> mQuestRewardCount = new Dictionary<int, int>();

    const string QUEST_COMPLETE_JAM_COUNT = "QUEST_COMPLETE_JAM_COUNT";
    /// <summary>
    /// Jewel cost to finish a quest instantly; Load defaults it to 20 when the save has no entry.
    /// </summary>
    Dictionary<int, int> mQuestCompleteJam = new Dictionary<int, int>();

    /// <summary>
    /// The live quest objects, filled only by Initlize; PushData treats them as the source of truth
    /// when saving.
    /// </summary>
    Dictionary<int, QuestItem> mQuestItems = new Dictionary<int, QuestItem>();
    #endregion

    public static QuestManager ins { get; private set; }
    public QuestManager()
    {
    }

    void Awake()
    {
        // The last instance to wake becomes ins; OnDestroy clears it only while it still points
        // here.
        QuestManager.ins = this;
    }

    // ---------------------- 이벤트 연계 ---------------------- //
    void AddEvent()
    {
        if (mActiveEvent == true)
            return;

        mActiveEvent = true;

        // AddEvent does not null-check GameEvent.ins, unlike RemoveEvent, so it must exist when
        // Initlize runs.
        GameEvent.ins.onQuest_ChangedState += OnQuest_ChangedState;

    }

    void RemoveEvent()
    {
        if (mActiveEvent == false)
            return;

        mActiveEvent = false;

        if (GameEvent.ins != null)
        {
            GameEvent.ins.onQuest_ChangedState -= OnQuest_ChangedState;
        }
    }

    /// <summary>
    /// Claims every quest in WAIT_GAIN and returns the claimed items in _rewards. For example, with
    /// two of five quests waiting, both are paid, the list holds two items and the result is
    /// QUEST_GAIN_COMPLETE. With none waiting, the list is empty and the result is
    /// QUEST_GAIN_NOTHING.
    /// </summary>
    public eGameMessage TryGainAll(out List<QuestItem> _rewards)
    {
        int iResult = 0;
        _rewards = new List<QuestItem>();

        foreach (var item in mQuestItems)
        {
            if (item.Value.questState == QuestState.WAIT_GAIN)
            {
                if (TryGainReward(item.Value.index) == eGameMessage.QUEST_GAIN_COMPLETE)
                {
                    _rewards.Add(item.Value);
                    iResult++;
                }
            }
        }

        if (iResult > 0)
            return eGameMessage.QUEST_GAIN_COMPLETE;

        return eGameMessage.QUEST_GAIN_NOTHING;
    }

    /// <summary>
    /// Number of quests in WAIT_GAIN, rebuilt from zero by CatchRewardGainAbleCount.
    /// </summary>
    public int rewardGainAbleCount { get; private set; }
    #region ---------------------- 이벤트 핸들러 ---------------------- //

    void OnQuest_ChangedState(int _index)
    {
        CatchRewardGainAbleCount();
    }

    /// <summary>
    /// Counts from scratch instead of adjusting by one, so repeated or out-of-order state changes
    /// cannot push the count off.
    /// </summary>
    void CatchRewardGainAbleCount()
    {
        rewardGainAbleCount = 0;

        foreach(var item in mQuestItems)
        {
            if (item.Value.questState == QuestState.WAIT_GAIN)
                rewardGainAbleCount++;
        }

        GameEvent.ins.EventQuest_ChangedRewardGainAbleCount();
    }
    #endregion

    void OnDestroy()
    {
        // Unsubscribes each quest's own handlers first, then this manager's state-change handler.
        RemoveEventAll();
        RemoveEvent();

        if (QuestManager.ins == this)
            QuestManager.ins = null;
    }
    /// <summary>
    /// Entries already in the save keep their values. Quests in the table that are missing from the
    /// save get defaults, and saved indexes that are no longer in the table stay in the
    /// dictionaries.
    /// </summary>
    public void Load(PSaveKit _kit)
    {
        mQuestStartTime = _kit.GetObject(QUEST_START_TIME, new Dictionary<int, string>());
        mQuestState = _kit.GetObject(QUEST_STATE, new Dictionary<int, QuestState>());
        mQuestTargetValue = _kit.GetObject(QUEST_TARGET_VALUE, new Dictionary<int, int>());
        mQuestCurrentValue = _kit.GetObject(QUEST_CURRENT_VALUE, new Dictionary<int, int>());
        mQuestRewardType = _kit.GetObject(QUEST_REWARD_TYPE, new Dictionary<int, ItemType>());
        mQuestRewardId = _kit.GetObject(QUEST_REWARD_ID, new Dictionary<int, int>());
        mQuestRewardCount = _kit.GetObject(QUEST_REWARD_COUNT, new Dictionary<int, int>());
        mQuestCompleteJam = _kit.GetObject(QUEST_COMPLETE_JAM_COUNT, new Dictionary<int, int>());

        foreach (var item in DicQuest.dicData)
        {
            InfoQuest _info = item.Value;
            int iIndex = _info.index;

            if (mQuestStartTime.ContainsKey(iIndex) == false)
            {
                // A new quest's start time is now, stored as text and parsed back with
                // ParseQuestTime in Initlize.
                mQuestStartTime.Add(iIndex, PRealDate.Time.ToString());
            }

            if (mQuestState.ContainsKey(iIndex) == false)
            {
                mQuestState.Add(iIndex, QuestState.Null);
            }

            if (mQuestTargetValue.ContainsKey(iIndex) == false)
            {
                mQuestTargetValue.Add(iIndex, 0);
            }

            if (mQuestCurrentValue.ContainsKey(iIndex) == false)
            {
                mQuestCurrentValue.Add(iIndex, 0);
            }

            if (mQuestRewardType.ContainsKey(iIndex) == false)
            {
                mQuestRewardType.Add(iIndex, ItemType.Null);
            }

            if (mQuestRewardId.ContainsKey(iIndex) == false)
            {
                mQuestRewardId.Add(iIndex, 0);
            }

            if (mQuestRewardCount.ContainsKey(iIndex) == false)
            {
                mQuestRewardCount.Add(iIndex, 0);
            }

            if (mQuestCompleteJam.ContainsKey(iIndex) == false)
            {
                mQuestCompleteJam.Add(iIndex, 20);
            }
        }
    }

    public void Save(PSaveKit _kit)
    {
        // Must run first so current progress reaches the dictionaries; before Initlize,
        // mQuestItems is empty and the loaded values are written back unchanged.
        PushData();
        
        _kit.SetObject(QUEST_START_TIME, mQuestStartTime);
        _kit.SetObject(QUEST_STATE, mQuestState);
        _kit.SetObject(QUEST_TARGET_VALUE, mQuestTargetValue);
        _kit.SetObject(QUEST_CURRENT_VALUE, mQuestCurrentValue);
        _kit.SetObject(QUEST_REWARD_TYPE, mQuestRewardType);
        _kit.SetObject(QUEST_REWARD_ID, mQuestRewardId);
        _kit.SetObject(QUEST_REWARD_COUNT, mQuestRewardCount);
        _kit.SetObject(QUEST_COMPLETE_JAM_COUNT, mQuestCompleteJam);
    }

    // ---------------------- 내부 함수 ---------------------- //

    void PushData()
    {
        foreach (var item in mQuestItems)
        {
            var questItem = item.Value;
            int iIndex = questItem.index;

            // Stored as culture-dependent text and read back by ParseQuestTime.
            mQuestStartTime[iIndex] = questItem.questResetTime.ToString();
            mQuestState[iIndex] = questItem.questState;
            mQuestTargetValue[iIndex] = questItem.targetValue;
            mQuestCurrentValue[iIndex] = questItem.currentValue;
            mQuestRewardType[iIndex] = questItem.rewardType;
            mQuestRewardId[iIndex] = questItem.rewardId;
            mQuestRewardCount[iIndex] = questItem.rewardCount;
            mQuestCompleteJam[iIndex] = questItem.final_complete_jam;
        }
    }

    /// <summary>
    /// Returns the current time when the text cannot be parsed, so an unreadable start time
    /// restarts that quest's timer from now.
    /// </summary>
    static DateTime ParseQuestTime(string _text)
    {
        DateTime time;
        if (DateTime.TryParse(_text, out time))
            return time;
        // Text saved under another device culture restarts the quest's time from now.
        return PRealDate.Time;
    }

	/// <summary>
	/// Returns the manager's own dictionary rather than a copy, so callers that change it change
	/// the quest state.
	/// </summary>
	public Dictionary<int, QuestItem> GetQuestItems()
	{
		return mQuestItems;
	}

    /// <summary>
    /// Indexes the loaded dictionaries directly, so a quest missing from them throws
    /// KeyNotFoundException; Load prevents this by filling defaults. Quests that already have an
    /// object are skipped, so a repeat call keeps existing objects.
    /// </summary>
    public void Initlize()
    {
        foreach(var item in DicQuest.dicData)
        {
            int key = item.Key;

            if (mQuestItems.ContainsKey(key) == false)
            {
                QuestItem questItem = new QuestItem();
                questItem.index = key;
                questItem.questResetTime = ParseQuestTime(mQuestStartTime[key]);
                questItem.SetState(mQuestState[key]);
                questItem.targetValue = mQuestTargetValue[key];
                questItem.currentValue = mQuestCurrentValue[key];
                questItem.rewardType = mQuestRewardType[key];
                questItem.rewardId = mQuestRewardId[key];
                questItem.rewardCount = mQuestRewardCount[key];
                questItem.final_complete_jam = mQuestCompleteJam[key];
                // Reward extras come from the quest table rather than the save, so table changes
                // take effect on the next start.
                questItem.reward_sp = item.Value.reward_sp;
                questItem.reward_demand_ic_sp = item.Value.reward_demand_ic_sp;
                questItem.reward_grade_up = item.Value.reward_evolution;
                questItem.reward_demand_ic_grade_up = item.Value.reward_demand_ic_evolution;

                questItem.reward_hero = item.Value.reward_hero;
                questItem.reward_demand_ic_hero = item.Value.reward_demand_ic_hero;

                mQuestItems.Add(key, questItem);
            }
		}

        SettingQuest();
        AddEvent();
        CatchRewardGainAbleCount();
    }

    /// <summary>
    /// Null starts a new quest, PLAYING resubscribes progress tracking, and WAIT_RESET either
    /// starts a new quest when its timer has run out or restarts the timer. WAIT_GAIN stays as it
    /// is until it is claimed.
    /// </summary>
    void SettingQuest()
    {
        foreach(var item in mQuestItems)
        {
            QuestItem _info = item.Value;

            switch(_info.questState)
            {
                case QuestState.Null:
                    _info.SetState_NewQuest();
                    break;
                case QuestState.PLAYING:
                    _info.AddEvent();
                    break;
                case QuestState.WAIT_RESET:
                    if (_info.IsTimerOver() == true)
                    {
                        _info.SetState_NewQuest();
                    }
                    else
                    {
                        _info.SetResetTimer();
                    }
                    break;
                case QuestState.WAIT_GAIN:
                    break;
            }
        }
    }

    // ------------------------------------------------------
    void RemoveEventAll()
    {
        foreach(var item in mQuestItems)
        {
            QuestItem _info = item.Value;

            // Null entries are skipped so teardown can still unsubscribe the remaining quests.
            if (_info != null)
            {
                _info.RemoveEvent();
            }
        }
    }
    // ------------------------------------------------------

    #region QuestItem 정보

    public int GetRewardCount(int _index)
    {
        // These lookups use the dictionary indexer, so an index that Initlize has not created
        // throws KeyNotFoundException.
        return mQuestItems[_index].rewardCount;
    }

    public int GetCompleteJam(int _index)
    {
        return mQuestItems[_index].final_complete_jam;
    }

    public ItemType GetRewardType(int _index)
    {
        return mQuestItems[_index].rewardType;
    }

    public QuestItem GetQuestItem(int _index)
    {
        return mQuestItems[_index];
    }

    public QuestState GetQuestState(int _index)
    {
        return mQuestItems[_index].questState;
    }

    public int GetRewardId(int _index)
    {
        return mQuestItems[_index].rewardId;
    }

    public int GetClearValue(int _index)
    {
        return mQuestItems[_index].targetValue;
    }

    public int GetCurrentValue(int _index)
    {
        return mQuestItems[_index].currentValue;
    }

    /// <summary>
    /// Only WAIT_GAIN pays out; the reward is given before the quest moves to waiting for reset,
    /// and any other state returns QUEST_GAIN_NOTHING without changes.
    /// </summary>
    public eGameMessage TryGainReward(int _index)
    {
        QuestItem _info = mQuestItems[_index];

        if (_info.questState == QuestState.WAIT_GAIN)
        {
            GiveReward(_info);
            _info.SetState_WaitReset();
            return eGameMessage.QUEST_GAIN_COMPLETE;
        }

        return eGameMessage.QUEST_GAIN_NOTHING;
    }

    public void TryResetQuest(int _index)
    {
        QuestItem _info = mQuestItems[_index];
        if (_info.questState == QuestState.WAIT_RESET)
        {
            float t = _info.waitResetRemainTime;
            // Costs one jewel per 2160 units of remaining wait, truncated toward zero: 5000 gives
            // 2, and 1000 gives 0, which the next line raises to 1.
            int need = (int)(t / 180f / 12);
            if (need == 0) need++;

            // When jewels are short, only the message dialog is shown and the quest stays in
            // WAIT_RESET.
            if (DataManager.ins.jewel < need)
            {
                UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20153));
                UiAsk.ins.BringIn();
                return;
            }
            else
            {
                DataManager.ins.MinusJewel(need);
                _info.SetState_NewQuest();
            }
        }
    }

    /// <summary>
    /// Spends final_complete_jam jewels to finish a PLAYING quest at once; other states and short
    /// balances change nothing.
    /// </summary>
    public void TryCompleteJem(int _index)
    {
        QuestItem _info = mQuestItems[_index];
        if (_info.questState == QuestState.PLAYING)
        {
            if (DataManager.ins.jewel < _info.final_complete_jam)
            {
                UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20153));
                UiAsk.ins.BringIn();
                return;
            }
            else
            {
                DataManager.ins.MinusJewel(_info.final_complete_jam);
                _info.SetState_Complete();
            }
        }

        // Runs whether or not the quest was completed, so the claimable count is refreshed either
        // way.
        CatchRewardGainAbleCount();
    }

    void GiveReward(QuestItem _item)
    {
		// Unsubscribes progress tracking before granting the reward, so the claimed quest stops
		// counting progress.
		_item.RemoveEvent();

		IxvedexReward.GiveItem(_item.rewardType, _item.rewardId, _item.rewardCount, true);
    }

	public float GetWaitResetRemainTime(int _index)
	{
		return mQuestItems[_index].waitResetRemainTime;
	}
	#endregion QuestItem 정보
}

/*
 * Binds one piece of quest UI to a quest id passed to UpdateDisplay. It can show the title, the
 * description with progress, the reward count or icon, child objects that depend on the quest
 * state, reset timers and costs, or a stage hint for unit-kill quests. UpdateDisplay stores the id
 * and dispatches by updateType. With loopUpdate it also starts live updates: handlers on the
 * QuestManager quest item for state and value changes, or one-second coroutines for the timer and
 * the reset cost. StopLoopUpdate undoes whichever was started, and it runs on disable, on destroy
 * and before the id changes.
 */
using System.Collections;

using UnityEngine;

public class AntQuest : MonoBehaviour, IUpdateDisplay
{
    public bool updateWithOnEnable = true;
    public AntQuestType updateType;
    public bool loopUpdate;

    public GameObject target1;
    public GameObject target2;
    public GameObject target3;

    /// <summary>
    /// Set by the first UpdateDisplay; until then OnEnable has no id to redraw.
    /// </summary>
    bool mInitlized;
    int mValue;
    /// <summary>
    /// True while a handler or coroutine from PlayLoopUpdate is active; it prevents double
    /// subscription.
    /// </summary>
    bool mActiveAutoUpdate;
    /// <summary>
    /// Time stamp that Update_UpdateAll compares against to skip a redraw at the same time reading.
    /// </summary>
    float mLastUpdateTime;

    AntItem     mAntItem;
	UILabel		mLabel;

    void OnEnable()
    {
        if (updateWithOnEnable && mInitlized == true)
        {
            UpdateDisplay(mValue);
        }
    }

    void OnDisable()
    {
        StopLoopUpdate();
    }

    void OnDestroy()
    {
        StopLoopUpdate();
    }

    void PlayLoopUpdate()
    {
        // The quest item is looked up by mValue here and again in StopLoopUpdate, so both calls
        // must see the same id.
        if (!mActiveAutoUpdate && loopUpdate && gameObject.activeInHierarchy)
        {
            mActiveAutoUpdate = true;

            switch (updateType)
            {
                case AntQuestType.Switch_State:
                    QuestManager.ins.GetQuestItem(mValue).onChangedState += OnChangedValue_SwitState;
                    break;
                case AntQuestType.Desc:
                    QuestManager.ins.GetQuestItem(mValue).onChangedValue += OnChangedValue_Desc;
                    break;
                case AntQuestType.WaitResetTimer:
                    StartCoroutine(Co_WaitReseTimer());
                    break;
                case AntQuestType.ResetJem:
                    StartCoroutine(Co_ResetJem());
                    break;
                case AntQuestType.UpdateWhenSwitchState:
                    QuestManager.ins.GetQuestItem(mValue).onChangedState += OnChangedState_Update;
                    break;

                default:
                    break;
            }
        }
    }

    void StopLoopUpdate()
    {
        if (mActiveAutoUpdate == true)
        {
            mActiveAutoUpdate = false;

            switch (updateType)
            {
                case AntQuestType.Switch_State:
                    if(QuestManager.ins != null)
                        QuestManager.ins.GetQuestItem(mValue).onChangedState -= OnChangedValue_SwitState;
                    break;
                case AntQuestType.Desc:
                    if (QuestManager.ins != null)
                        QuestManager.ins.GetQuestItem(mValue).onChangedValue -= OnChangedValue_Desc;
                    break;
                case AntQuestType.WaitResetTimer:
                case AntQuestType.ResetJem:
                    StopAllCoroutines();
                    break;
                case AntQuestType.UpdateWhenSwitchState:
                    if (QuestManager.ins != null)
                        QuestManager.ins.GetQuestItem(mValue).onChangedState -= OnChangedState_Update;
                    break;
                default:
                    break;
            }
        }
    }

    IEnumerator Co_WaitReseTimer()
    {
        while (true)
        {
            // WaitForSeconds follows Time.timeScale, so this refresh rate changes with the time
            // scale.
            yield return new WaitForSeconds(1);
            Update_WaitResetTimer();
        }
    }

    IEnumerator Co_ResetJem()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            Update_ResetJem();
        }
    }

    void OnChangedState_Update()
    {
        Update_UpdateAll();
    }

    void Update_UpdateAll()
    {
        // Skips when the stored stamp equals the current Time.realtimeSinceStartup. UpdateDisplay
        // sets the stamp just before calling here, so a call at that same reading does not redraw.
        if (mLastUpdateTime != Time.realtimeSinceStartup)
        {
            mLastUpdateTime = Time.realtimeSinceStartup;
            // Passes the quest id to the displays under target1 through PUtil.UpdateDisplayAll, so
            // target1 must be set.
            PUtil.UpdateDisplayAll(target1.transform, mValue);
        }
    }

    void Update_CompleteJem()
    {
        Find_UILabel();

        if (mLabel != null)
        {
            mLabel.text = "x " + QuestManager.ins.GetCompleteJam(mValue);
        }
    }

    void Update_Unit_View_Time()
    {
        Find_UILabel();
        string title = DicQuest.dicData[mValue].title;

        // 황건적 처치 [52,53,54], 흑산적 처치 [55,56,57], 백파적 처치 [58,59,60], 관군 처치 [61,62,63,64,65,66], 금위군 처치 [67,68,69,70,71,72], 
        if (title.Contains("황건적 처치") || title.Contains("흑산적 처치") || title.Contains("백파적 처치") || title.Contains("관군 처치") || title.Contains("금위군 처치"))
        {
			if (mLabel != null)
			{
				if (title.Contains("황건적"))
				{
					// The first group passes 0 as the first format argument. The other groups pass
					// stage / 10 + 1, so stage 47 gives 5 and stage 0 gives 1.
					int stage = GetUnitStage(new int[] { 52, 53, 54 });
					mLabel.text = string.Format(DicMsg.ToMsg(20397),0, stage);
				}
				else if (title.Contains("흑산적"))
				{
					int stage = GetUnitStage(new int[] { 55, 56, 57 });
					mLabel.text = string.Format(DicMsg.ToMsg(20397), stage/10+1, stage);
				}
				else if (title.Contains("백파적"))
				{
					int stage = GetUnitStage(new int[] { 58, 59, 60 });
					mLabel.text = string.Format(DicMsg.ToMsg(20397), stage / 10 + 1, stage);
				}
				else if (title.Contains("관군"))
				{
					int stage = GetUnitStage(new int[] { 61, 62, 63, 64, 65, 66 });
					mLabel.text = string.Format(DicMsg.ToMsg(20397), stage / 10 + 1, stage);
				}
				else if (title.Contains("금위군"))
				{
					int stage = GetUnitStage(new int[] { 67, 68, 69, 70, 71, 72 });
					mLabel.text = string.Format(DicMsg.ToMsg(20397), stage / 10 + 1, stage);
				}
			}
        }
        else
        {
            // A title outside the five groups hides the label; this needs mLabel to have been
            // found on target1.
            mLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Walks stage keys 1 up to Count - 2 in order and returns the index of the first stage whose
    /// enemy list holds any of the given unit ids. Entries of 0 are skipped, and 0 is returned when
    /// no stage matches.
    /// </summary>
    int GetUnitStage(int[] _unitIndexs)
    {
		int stage = 0;

        for (int i = 1; i < DicStage.dicData.Count - 1; i++)
        {
            InfoStage info = DicStage.dicData[i];

            for (int j = 0; j < info.enemys.Length; j++)
            {
                if (info.enemys[j] == 0)
                    continue;
                
                for (int k = 0; k < _unitIndexs.Length; k++)
                {
                    if (info.enemys[j] == _unitIndexs[k])
                    {
                        stage = info.index;
                        return stage;
                    }
                }
            }
        }

        return 0;
    }

    void Update_ResetJem()
    {
        Find_UILabel();

        if (mLabel != null)
        {
            float time =  QuestManager.ins.GetQuestItem(mValue).waitResetRemainTime;
            // Dividing by 180 and then by 12 divides by 2160. A remaining time of 5000 gives 2
            // after truncation, and anything below 2160 gives 0, which is raised to 1, so 0 is
            // never shown.
            int value = (int)(time / 180 / 12);
            if (value == 0)
                value++;

            mLabel.text = "x " + value;
        }
    }

    void OnChangedValue_Desc()
    {
        Update_Desc();
    }

    void OnChangedState_ActiveStateWaitReset()
    {
        Update_ActiveStateWaitReset();
    }

    void OnChangedValue_SwitState()
    {
        Update_SwitchState();
    }

    public void UpdateDisplay(int _n)
    {
        // Stops live updates before mValue changes, because StopLoopUpdate finds the quest item by
        // mValue; changing the id first would leave handlers attached to the old item.
        if (mValue != _n)
            StopLoopUpdate();
        mValue = _n;
        mInitlized = true;
        mLastUpdateTime = Time.realtimeSinceStartup;

        switch (updateType)
        {
            case AntQuestType.Title:
                Update_Title();
                break;
            case AntQuestType.Desc:
                Update_Desc();
                break;
            case AntQuestType.RewardCount:
                Update_RewardCount();
                break;
            case AntQuestType.RewardIcon:
                Update_RewardIcon();
                break;
            case AntQuestType.Switch_State:
                Update_SwitchState();
                break;
            case AntQuestType.Active_State_WaitReset:
                Update_ActiveStateWaitReset();
                break;
            case AntQuestType.WaitResetTimer:
                Update_WaitResetTimer();
                break;
            case AntQuestType.UpdateWhenSwitchState:
                Update_UpdateAll();
                break;
            case AntQuestType.CompleteJem:
                Update_CompleteJem();
                break;
            case AntQuestType.ResetJem:
                Update_ResetJem();
                break;
            case AntQuestType.UnitViewDesc:
                Update_Unit_View_Time();
                break;

            default:
                break;
        }
        // Live updates start after the first draw; PlayLoopUpdate's flag stops repeated calls from
        // subscribing again.
        if (loopUpdate)
            PlayLoopUpdate();
    }

    void Update_Title()
    {
        Find_UILabel();

        if (mLabel != null)
        {
            mLabel.text = DicQuest.GetTitle(mValue);
        }
    }

    void Update_Desc()
    {
        Find_UILabel();

        if (mLabel != null)
        {
            // The clear value fills the description's placeholder and also appears as the goal in
            // the suffix, for example "(3 / 10)".
            mLabel.text = string.Format(DicQuest.GetDesc(mValue), QuestManager.ins.GetClearValue(mValue)) + " " + string.Format("({0} / {1})", QuestManager.ins.GetCurrentValue(mValue), QuestManager.ins.GetClearValue(mValue));
        }
    }

    void Update_RewardCount()
    {
        Find_UILabel();

        if (mLabel != null)
        {
            mLabel.text = "x" + QuestManager.ins.GetRewardCount(mValue);
        }
    }

    void Update_WaitResetTimer()
    {
        Find_UILabel();

        if (mLabel != null)
        {
            mLabel.text = PUtil.FloatToHourMinSec(QuestManager.ins.GetWaitResetRemainTime(mValue));
        }
    }

    void Update_ActiveStateWaitReset()
    {
        QuestState state = QuestManager.ins.GetQuestState(mValue);

        PUtil.SetActive(target1, state == QuestState.WAIT_RESET);
    }

    void Update_SwitchState()
    {
        QuestState state = QuestManager.ins.GetQuestState(mValue);

        bool active1 = false;
        bool active2 = false;
        bool active3 = false;

        // The flags map to the targets in reverse: WAIT_RESET shows target3, PLAYING shows target2
        // and WAIT_GAIN shows target1. Any other state hides all three.
        switch (state)
        {
            case QuestState.PLAYING:
                active2 = true;
                break;
            case QuestState.WAIT_GAIN:
                active3 = true;
                break;
            case QuestState.WAIT_RESET:
                active1 = true;
                break;
            default:
                break;
        }

        PUtil.SetActive(target1, active3);
        PUtil.SetActive(target2, active2);
        PUtil.SetActive(target3, active1);
    }

    void Update_RewardIcon()
    {
        // The AntItem is looked up once and cached; without target1, or without an AntItem on it,
        // the icon is not drawn.
        if (mAntItem == null && target1 != null)
        {
            mAntItem = target1.GetComponent<AntItem>();
        }

        if (mAntItem != null)
        {
            mAntItem.UpdateDisplay(QuestManager.ins.GetRewardType(mValue), QuestManager.ins.GetRewardId(mValue));
        }

    }

    void Find_UILabel()
    {
		if (mLabel == null && target1 != null)
		{
			mLabel = target1.GetComponent<UILabel>();
		}
    }
}

/*
 * Tracks achievement progress and pays out achievement rewards through a scene singleton. Init
 * creates one AchievementItem child object for each active entry in DicAchievement.dicData, keyed
 * by id. It calls In_Init on the items only after all of them exist. Save first copies every
 * item's currentValue and currentStep into two id-keyed dictionaries, then writes those through
 * PSaveKit; Load only replaces the dictionaries and does not touch items already created. Paying a
 * reward asks an item whether it is complete, credits the reward, advances the item with SetNext
 * and raises onGainedReward.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
    public static AchievementManager ins { get; private set; }

    /// <summary>
    /// Sentinel returned by GetCurrentStep when no step has been stored for an id, whereas a
    /// missing current value reads as 0.
    /// </summary>
    public const int BAD_STEP = -1;

    /// <summary>
    /// Both events start with an empty handler, so invoking them with no subscribers does not throw
    /// a null reference.
    /// </summary>
    public event System.Action<int> onGainedReward = (_id) => { };
    public event System.Action<int> onCompleteSomeAchievement = (int obj) => { };

    /// <summary>
    /// Inspector hook: Update checks mRunTest every frame, and setting it true runs
    /// GainReward(mTestId) once and clears the flag.
    /// </summary>
    public int mTestId;
    public bool mRunTest;

    /// <summary>
    /// Snapshots keyed by achievement id; they change only when Save pulls values from the items or
    /// when Load replaces them wholesale.
    /// </summary>
    Dictionary<int, long> mDicCurrentValue = new Dictionary<int, long>();
    Dictionary<int, long> mDicGoalStep = new Dictionary<int, long>();
    /// <summary>
    /// Filled only by Init; GetItem uses the indexer, so an id that was inactive or unknown throws
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<int, AchievementItem> mDicAchievementItem = new Dictionary<int, AchievementItem>();

    void Awake()
    {
        ins = this;
    }
    void OnDestroy()
    {
        // Clears the static reference only if it still points here, so destroying an old instance
        // cannot erase a newer one.
        if (ins == this)
        {
            ins = null;
        }
    }

    public void Save(PSaveKit kit_)
    {
        // Must run before SetObject so the saved dictionaries reflect the live items rather than
        // whatever Load last read.
        FillAchievementDataFromItems();
        kit_.SetObject("AchievementManager_CurrentValue", mDicCurrentValue);
        kit_.SetObject("AchievementManager_GoalValue", mDicGoalStep);
    }
    public void Load(PSaveKit kit_)
    {
        // Absent keys fall back to empty dictionaries, so a fresh save gives 0 values and BAD_STEP
        // steps.
        mDicCurrentValue = kit_.GetObject("AchievementManager_CurrentValue", new Dictionary<int, long>());
        mDicGoalStep = kit_.GetObject("AchievementManager_GoalValue", new Dictionary<int, long>());
    }

    void FillAchievementDataFromItems()
    {     
        foreach (var item in mDicAchievementItem)
        {
            var val = item.Value;
            SetCurrentValue(val.id, val.currentValue);
            SetCurrentStep(val.id, val.currentStep);
        }
    }

    public long GetCurrentValue(int _id)
    {
        if(mDicCurrentValue.ContainsKey(_id)==false)
        {
            return 0;
        }
        return mDicCurrentValue[_id];
    }
    public long GetCurrentStep(int _id)
    {
        if (mDicGoalStep.ContainsKey(_id) == false)
        {
            return BAD_STEP;
        }
        return mDicGoalStep[_id];
    }
    void SetCurrentValue(int _id, long _v)
    {
        if (mDicCurrentValue.ContainsKey(_id) == false)
        {
            mDicCurrentValue.Add(_id, _v);
        } else
        {
            mDicCurrentValue[_id] = _v;
        }
    }
    void SetCurrentStep(int _id, long _v)
    {
        if (mDicGoalStep.ContainsKey(_id) == false)
        {
            mDicGoalStep.Add(_id, _v);
        } else
        {
            mDicGoalStep[_id] = _v;
        }
    }

    public AchievementItem GetItem(int _id)
    {
        return mDicAchievementItem[_id];
    }
    public void Init()
    {
        foreach (var item in DicAchievement.dicData)
        {
            if(item.Value.active)
            {
                InfoAchievement info = item.Value;

                var newObj = new GameObject("item " + info.id);
                newObj.transform.SetParent(transform);
                var newItem = newObj.AddComponent<AchievementItem>();
                newItem.SetInfo(info);

                mDicAchievementItem.Add(info.id, newItem);
            }
        }

        // Second pass so that In_Init on any item runs after every item has been created and
        // registered.
        foreach (var item in mDicAchievementItem)
        {
            item.Value.In_Init();
        }
    }

    /// <summary>
    /// Only reward type 2 credits anything (jewels through DataManager); any other type credits
    /// nothing but still returns _value, which TryAllGain adds to its total.
    /// </summary>
    int GainReward(int _rewardType, int _value)
    {
        switch (_rewardType)
        {
            //보석
            case    2:  DataManager.ins.PlusJewel(_value);      break;
        }

        return _value;
    }

    public int TryAllGain()
    {
        int _gainValue = 0;

        // Repeats whole passes until one finds nothing complete; if SetNext leaves an item
        // complete again, e.g. progress already past two steps, it is paid once per pass: pay,
        // pay, then an empty pass ends the loop.
        while(true)
        {
            int _completeItemCount = 0;

            //완료된것 검사
            foreach (var item in mDicAchievementItem)
            {
                if(item.Value.IsComplete())
                {
                    int _id = item.Value.id;

                    // The total sums reward values of every type, not only jewels that were
                    // actually credited.
                    _gainValue += GainReward(GetRewardType(_id), CalculateRewardValue(_id));
                    mDicAchievementItem[_id].SetNext();
                    ActionGainedReward(_id);

                    ++_completeItemCount;
                }
            }

            //이제 더이상 완료된것 없음.
            //해제완료
            if (_completeItemCount == 0)
            {
                break;
            }
            //완료후에는 상태바가 변할것이기 때문에
            //재검사 해야한다.
        }

        return _gainValue;
    }
    public void GainReward(int _id)
    {
        // Pays at most one step per call and requires the item to be neither at max nor
        // incomplete; the static IsMax reads through ins.
        if (IsMax(_id) == false && mDicAchievementItem[_id].IsComplete())
        {
            GainReward(GetRewardType(_id), CalculateRewardValue(_id));
            mDicAchievementItem[_id].SetNext();

            ActionGainedReward(_id);
        }
    }

    int GetRewardType(int _id)
    {
        return DicAchievement.dicData[_id].rewardType;
    }
    int CalculateRewardValue(int _id)
    {
        return mDicAchievementItem[_id].CalRewardValue();
    }

    public void ActionGainedReward(int _id)
    {
        onGainedReward(_id);
    }
    public void ActionCompleteSomeAchievement(int _id)
    {
        onCompleteSomeAchievement(_id);
    }

    public bool HaveAnyCompleteItem()
    {
        foreach (var item in mDicAchievementItem)
        {
            if(item.Value.IsComplete())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Both static helpers go through ins.GetItem, so they throw when no instance exists or the id
    /// has no item.
    /// </summary>
    public static bool IsComplete(int _id)
    {
        AchievementItem item = ins.GetItem(_id);
        return item.IsComplete();
    }
    public static bool IsMax(int _id)
    {
        AchievementItem item = ins.GetItem(_id);
        return item.IsMax();
    }
    void Update()
    {
        if (mRunTest)
        {
            mRunTest = false;
            GainReward(mTestId);
        }
    }
}

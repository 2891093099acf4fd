/*
 * Runs a daily login reward cycle. mCurrentRewardDay is the cycle day to claim next, from 1 to
 * DicLoginReward.MAX_DAY, and mLastRewardDay is the day of the year of the last claim. A claim
 * succeeds only when today's day of the year differs from the stored one and the requested day
 * equals the current cycle day. GainReward resolves the item id, turns the random types into
 * concrete ones, gives the item, then advances the cycle. Both values persist through PSaveKit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginRewardManager : MonoBehaviour {

    public static LoginRewardManager ins { get; private set; }
    private void Awake()
    {
        ins = this;
    }

    private void OnDestroy()
    {
        if (ins == this) ins = null;
    }

    const string KEY_LAST_REWARD_DAY = "key_ld_k363035";
    const string KEY_NEXT_REWARD_DAY = "key_ld_d3603dk5";
    public ItemType lastGiveItem;
    public int lastGiveItemId;
    public int lastGiveItemValue;

    int mLastRewardDay = -1;
    int mLastGainDay = -1;
    int mCurrentRewardDay = 1;

    /// <summary>
    /// Records today as claimed and moves to the next cycle day, wrapping to 1 after MAX_DAY.
    /// </summary>
    void SetGainDayToNext()
    {
        mLastRewardDay = PRealDate.Time.DayOfYear;
        mCurrentRewardDay += 1;
        if (mCurrentRewardDay > DicLoginReward.MAX_DAY)
        {
            mCurrentRewardDay = 1;
        }
    }

    public void Load(PSaveKit _kit)
    {
        mLastRewardDay = _kit.GetInt(KEY_LAST_REWARD_DAY, -1);
        mCurrentRewardDay = _kit.GetInt(KEY_NEXT_REWARD_DAY, 1);
    }

    public void Save(PSaveKit _kit)
    {
        _kit.SetInt(KEY_LAST_REWARD_DAY, mLastRewardDay);
        _kit.SetInt(KEY_NEXT_REWARD_DAY, mCurrentRewardDay);
    }

    /// <summary>
    /// Checks only the cycle position and ignores whether today's reward was already taken.
    /// </summary>
    public bool IsGainAbleOfDay(int _day)
    {
        return mCurrentRewardDay == _day;
    }

    public bool IsGainAble(int _day)
    {
        if (HasReward() && mCurrentRewardDay == _day)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Days before the current cycle day count as gained. After a wrap to 1, no day reports as
    /// gained.
    /// </summary>
    public bool IsGained(int _day)
    {
        return _day < mCurrentRewardDay;
    }

    /// <summary>
    /// Compares day of the year only, without the year. The initial -1 never matches, so a fresh
    /// state always has a reward.
    /// </summary>
    public bool HasReward()
    {
        if (PRealDate.Time.DayOfYear != mLastRewardDay)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Fixed-item types use id 0. Hero rewards pick from the info's list, and random relics ask
    /// RelicManager.
    /// </summary>
    int GetRandomIdForRandom(InfoLoginReward _info)
    {
        switch (_info.itemType)
        {
            case ItemType.Gold:
            case ItemType.Jem:
            case ItemType.GradeUpStone:
            case ItemType.SkillPoint:
            case ItemType.BuffAtkUp10:
                return 0;

            case ItemType.LoginRewardHeros:
                return GetHeroRandom_LoginReward(_info);

            case ItemType.RelicRandom:
                return RelicManager.ins.GetRelicRandom();

            case ItemType.GameSpeed:
                return 0;

            default:
                return 0;
        }
    }

    /// <summary>
    /// extra1 holds comma-separated integer codes. For example, "3,7,9" returns one of them with
    /// equal chance, since Random.Range excludes its int maximum. A non-numeric part makes
    /// int.Parse throw.
    /// </summary>
    int GetHeroRandom_LoginReward(InfoLoginReward _info)
    {
        string[] _codes = _info.extra1.Split(',');

        List<int> _heroCodes = new List<int>();
        foreach (var _code in _codes)
        {
            _heroCodes.Add(int.Parse(_code));
        }

        return _heroCodes[UnityEngine.Random.Range(0, _heroCodes.Count)];
    }

    public bool GainReward(InfoLoginReward _info)
    {
        if (IsGainAble(_info.day))
        {
            lastGiveItem = _info.itemType;
            // The id is resolved from the original type before the type is remapped below.
            lastGiveItemId = GetRandomIdForRandom(_info);
            lastGiveItemValue = _info.value;

            if (lastGiveItem == ItemType.LoginRewardHeros)
            {
                lastGiveItem = ItemType.HeroPiece;
            }

            if (lastGiveItem == ItemType.RelicRandom)
            {
                lastGiveItem = ItemType.Relic;
            }

            IxvedexReward.GiveItem(lastGiveItem, lastGiveItemId, lastGiveItemValue, true);
            // Advanced only after the item is given, so a throw inside GiveItem leaves the cycle
            // where it was.
            SetGainDayToNext();            
            return true;
        }
        return false;
    }
}

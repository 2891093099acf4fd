/*
 * Keeps the current dungeon run in static state and derives rewards and open days from DicDungeon
 * tables. That state covers cost type, dungeon id, grade, a wrapping grade index, chosen heroes
 * and the reward. DicDungeon.dicData maps a dungeon id to a list of grade entries, and element 0
 * supplies per-dungeon settings such as relic drops, ban position and open days.
 * SetDungeonIntoInfo starts a run and MoveNextGradeDungeon advances it. DicideDungeonReward or
 * MakeReward fill the static reward fields, MakeRewardDouble doubles the count, and SaveLastStage
 * stores id and grade through DataManager.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain holder for one computed reward, returned by MakeReward alongside the same values copied
/// into DungeonManager's static fields.
/// </summary>
public class DungeonReward
{
    public ItemType rewardType;
    public int rewardId;
    public int rewardCount;
    //보석 획득시 2배 지급용
    public int rewardGain2MultiJem;
}

public class DungeonManager : MonoBehaviour
{
    public static DungeonManager ins { get; private set; }


    void Awake()
    {
        ins = this;
    }
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public static bool ExistNextDungeonGrade()
    {
        var _list = DicDungeon.dicData[currentDungeonId];
        // Compares the grade with the number of grade entries, e.g. with 30 entries grade 29 gives
        // true and grade 30 false.
        if (currentDungeonGrade < _list.Count)
        {
            return true;
        }

        return false;
    }

    public static int GetRelicByDropRate()
    {
        List<int> _dropIdxs = DicDungeon.dicData[currentDungeonId][0].dropRelics;        
        // Integer Random.Range excludes the upper bound, so every listed relic is equally likely;
        // an empty drop list makes the indexer throw.
        int _pickidx = UnityEngine.Random.Range(0, _dropIdxs.Count);
        
        return _dropIdxs[_pickidx];
    }

    public static int GetRelicByDropRate(int _dungeonId)
    {
        List<int> _dropIdxs = DicDungeon.dicData[_dungeonId][0].dropRelics;
        int _pickidx = UnityEngine.Random.Range(0, _dropIdxs.Count);

        return _dropIdxs[_pickidx];
    }

    public static ItemType rewardType
    {
        get; private set;
    }
    public static int rewardId
    {
        get; private set;
    }
    public static int rewardCount
    {
        get; private set;
    }
    //보석 획득시 2배 지급용
    public static int rewardGain2MultiJem
    {
        get; private set;
    }

    /// <summary>
    /// Only rewardCount doubles; rewardGain2MultiJem keeps the value computed before.
    /// </summary>
    public static void MakeRewardDouble()
    {
        rewardCount *= 2;
    }

    /// <summary>
    /// Uses the static current dungeon id and grade, so SetDungeonIntoInfo or MakeReward must have
    /// run first; e.g. grade 3 gives 15 relics and a jewel-double figure of 30.
    /// </summary>
    public static void DicideDungeonReward()
    {
        rewardType = ItemType.Relic;

        //7월6일 기준 유물만으로
        rewardId = GetRelicByDropRate();
        if (rewardType == ItemType.Relic)
        {
            rewardCount = 5 * currentDungeonGrade;
        }
        else if (rewardType == ItemType.HeroPiece)
        {
            rewardCount = 1 * currentDungeonGrade;
        }
        
        //보석 2배 획득시...
        if(rewardType == ItemType.Relic)
        {
            rewardGain2MultiJem = rewardCount * 2;
        }
        else if (rewardType == ItemType.HeroPiece)
        {
            rewardGain2MultiJem = rewardCount * 10;
        }
    }

    public DungeonReward MakeReward(int _currentDungeonGrade, int _dungeonId)
    {
        DungeonReward _ret = new DungeonReward();
        // Side effect: the static current id and grade are overwritten, but currentDungeonIndex is
        // left as it was.
        currentDungeonId = _dungeonId;

        currentDungeonGrade = _currentDungeonGrade;
        
        _ret.rewardType = ItemType.Relic;
        _ret.rewardId = GetRelicByDropRate(_dungeonId);
        _ret.rewardCount = 5 * currentDungeonGrade;
        _ret.rewardGain2MultiJem = _ret.rewardCount * 2;

        rewardType = ItemType.Relic;
        rewardId = _ret.rewardId;
        rewardCount = 5 * currentDungeonGrade;
        rewardGain2MultiJem = rewardCount * 2;

        return _ret;
    }

    public static void SaveLastStage()
    {
        DataManager.ins.Set_Dungeon_Last_Stage(currentDungeonId, currentDungeonGrade);
    }

    public bool IsOpenDayByID(int _id)
    {
        // A dungeon is open today if any day code in its first entry's openDays matches the
        // current weekday.
        var _info = DicDungeon.dicData[_id][0];

        for (int i = 0; i < _info.openDays.Length; ++i)
        {
            var _isOn = IsOpenDayByDayCode(_info.openDays[i]);
            if (_isOn)
            {
                return true;
            }
        }

        return false;
    }


    //Do Dungeon
    public static ItemType selectedDungeonCostType {
        get; private set;
    }
    public static int currentDungeonId
    {
        get; private set;
    }
    public static int currentDungeonGrade
    {
        get; private set;
    }
    public static int currentDungeonIndex
    {
        get; private set;
    }

    public static void SetDungeonIntoInfo(ItemType _itemType, int _dungeonId, int _startGrade = 1)
    {
        selectedDungeonCostType = _itemType;
        currentDungeonId = _dungeonId;
        currentDungeonGrade = _startGrade;
        // The index starts equal to the grade; only the index wraps later.
        currentDungeonIndex = currentDungeonGrade;
    }
    public static int GetBanPositionForCurrentDungeon()
    {
        return DicDungeon.dicData[currentDungeonId][0].ban_position;
    }
    public static bool IsBanPositionForCurrentDungeon(int _position)
    {
        return (DicDungeon.dicData[currentDungeonId][0].ban_position == _position);
    }
    public static bool IsOpenDayByDayCode(int _dayCode)
    {
        // DayOfWeek counts Sunday as 0 through Saturday as 6, while day codes run 1 to 7 with 7
        // for Sunday, e.g. on a Sunday only code 7 matches.
        var _dayKey = (int)PRealDate.Time.DayOfWeek;
        switch (_dayKey)
        {
            case 1: //월요일
                if (_dayCode == 1)
                {
                    return true;
                }
                return false;
            case 2:
                if (_dayCode == 2)
                {
                    return true;
                }
                return false;
            case 3:
                if (_dayCode == 3)
                {
                    return true;
                }
                return false;
            case 4:
                if (_dayCode == 4)
                {
                    return true;
                }
                return false;
            case 5:
                if (_dayCode == 5)
                {
                    return true;
                }
                return false;
            case 6:
                if (_dayCode == 6)
                {
                    return true;
                }
                return false;
            case 0:
                if (_dayCode == 7)
                {
                    return true;
                }
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// Keeps the caller's list reference as given.
    /// </summary>
    public static List<int> selectedHeros;

    public static void SetDungeonHeros(List<int> _selectedHeros)
    {
        selectedHeros = _selectedHeros;
    }

    public static InfoDungeon GetCurrentDungeonInfo()
    {
        var _list = DicDungeon.dicData[currentDungeonId];
        foreach (var item in _list)
        {
            // This matches on currentDungeonIndex, which wraps, rather than on the ever-growing
            // currentDungeonGrade.
            if (item.grade == currentDungeonIndex)
            {
                return item;
            }
        }

        // null when no grade entry matches the current index.
        return null;
    }
    //다음 던전스테이지
    public static void MoveNextGradeDungeon()
    {
        ++currentDungeonGrade;
        ++currentDungeonIndex;

        // After index 30 the index restarts at 1 while the grade keeps rising, e.g. grade 31 reads
        // the entry for grade 1.
        if (currentDungeonIndex > 30)
        {
            currentDungeonIndex = 1;
        }
    }
}

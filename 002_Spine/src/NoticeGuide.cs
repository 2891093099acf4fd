/*
 * Keeps, per hero position, the ids of heroes marked as able to upgrade their star, with the
 * position taken from IxvedexHero.GetPosition. Marking or unmarking raises
 * onChangedCanUpgradeStarHero with the position and hero id. Queries cover one hero, one position,
 * or any position through position 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NoticeGuide : MonoBehaviour
{
    public static NoticeGuide ins { get; private set; }
    private void Awake()
    {
        ins = this;
    }

    private void OnDestroy()
    {
        if (ins == this) ins = null;
    }

    Dictionary<int, List<int>> mDicCanUpgradeStarHero = new Dictionary<int, List<int>>();
    /// <summary>
    /// Starts with an empty handler, so it can be invoked without a null check.
    /// </summary>
    public event Action<int, int> onChangedCanUpgradeStarHero = delegate (int arg1, int arg2) { };
    
    /// <summary>
    /// A hero already marked is not added again, but the event is still raised.
    /// </summary>
    public void AddCanUpgradeStarHero(int _heroId)
    {
        int _position = IxvedexHero.GetPosition(_heroId);
        if (!mDicCanUpgradeStarHero.ContainsKey(_position))
        {
            mDicCanUpgradeStarHero.Add(_position, new List<int>());
        }

        if (!mDicCanUpgradeStarHero[_position].Contains(_heroId))
        {
            mDicCanUpgradeStarHero[_position].Add(_heroId);
        }

        onChangedCanUpgradeStarHero(_position, _heroId);
    }

    /// <summary>
    /// The event is raised only when a mark is actually removed. An emptied list stays in the
    /// dictionary.
    /// </summary>
    public void RevCanUpgradeStarHero(int _heroId)
    {
        int _position = IxvedexHero.GetPosition(_heroId);
        if (mDicCanUpgradeStarHero.ContainsKey(_position) && mDicCanUpgradeStarHero[_position].Contains(_heroId))
        {
            mDicCanUpgradeStarHero[_position].Remove(_heroId);
            onChangedCanUpgradeStarHero(_position, _heroId);
        }
    }

    public bool IsMarkedHero_CanUpgradeStar(int _position, int _heroId)
    {
        if (mDicCanUpgradeStarHero.ContainsKey(_position))
        {
            if (mDicCanUpgradeStarHero[_position].Contains(_heroId))
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Position 0 asks whether any position has at least one marked hero.
    /// </summary>
    public bool IsMarkedPosition_CanUpgradeStar(int _position)
    {
        if(_position == 0)
        {
            bool _isMark = false;
            foreach (var _v in mDicCanUpgradeStarHero)
            {
                if(_v.Value.Count > 0)
                {
                    _isMark = true;
                    break;
                }
            }

            return _isMark;
        }

        // An unknown position, or one whose list has been emptied, reports false.
        if (!mDicCanUpgradeStarHero.ContainsKey(_position))
        {
            return false;
        }
        else
        {
            if (mDicCanUpgradeStarHero[_position].Count > 0)
            {
                return true;
            }
        }

        return false;
    }
}

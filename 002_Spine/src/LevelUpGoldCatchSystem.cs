/*
 * Caches upgrade gold costs so readers can fetch them without recomputing. For each equipped hero
 * it keeps the cost of the next 1, 10 and 100 levels, plus their sums over equipHero1 and GaeBal's
 * cost for 1, 10 and 100 upgrades. CatchGoldAll refreshes the per-hero values before the sums
 * because the sums read the per-hero dictionaries. CatchHero refreshes one hero and then re-sums.
 * The getters return zero for id 0 or for a hero that has never been cached.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelUpGoldCatchSystem : MonoBehaviour {

    public static LevelUpGoldCatchSystem ins { get; private set; }
    private void Awake()
    {
        ins = this;
    }

    private void OnDestroy()
    {
        if (ins == this) ins = null;
    }

    /// <summary>
    /// Keyed by hero id. Entries are never removed here; the sums read only ids currently in
    /// equipHero1.
    /// </summary>
    Dictionary<int, BigInt> mHeroCatchedGold_1 = new Dictionary<int, BigInt>();
    Dictionary<int, BigInt> mHeroCatchedGold_10 = new Dictionary<int, BigInt>();
    Dictionary<int, BigInt> mHeroCatchedGold_100 = new Dictionary<int, BigInt>();

    BigInt eqipHeroAllUpgrade_1 = new BigInt(0);
    BigInt eqipHeroAllUpgrade_10 = new BigInt(0);
    BigInt eqipHeroAllUpgrade_100 = new BigInt(0);

    BigInt mGaebalUpGold_1 = new BigInt(0);
    BigInt mGaebalUpGold_10 = new BigInt(0);
    BigInt mGaebalUpGold_100 = new BigInt(0);

    const int UP_10 = 10;
    const int UP_100 = 100;

    /// <summary>
    /// Order matters: CatchGoldEquipHero_AllUpgrade sums whatever CatchGoldEquipHero just stored.
    /// </summary>
    public void CatchGoldAll()
    {
        CatchGoldEquipHero();
        CatchGoldEquipHero_AllUpgrade();
        CatchGoldGaebal();
    }

    public BigInt GetGaebalUpgrade_1()
    {
        return mGaebalUpGold_1;
    }

    public BigInt GetGaebalUpgrade_10()
    {
        return mGaebalUpGold_10;
    }

    public BigInt GetGaebalUpgrade_100()
    {
        return mGaebalUpGold_100;
    }

    /// <summary>
    /// Id 0 is skipped by every loop in this class, and here it yields zero.
    /// </summary>
    public BigInt GetHeroGold_1(int _heroId)
    {
        if(_heroId == 0)
        {
            return new BigInt(0);
        }

        if (!mHeroCatchedGold_1.ContainsKey(_heroId))
        {
            return new BigInt(0);
        }

        return mHeroCatchedGold_1[_heroId];
    }
    public BigInt GetHeroGold_10(int _heroId)
    {
        if (_heroId == 0)
        {
            return new BigInt(0);
        }

        if (!mHeroCatchedGold_10.ContainsKey(_heroId))
        {
            return new BigInt(0);
        }

        return mHeroCatchedGold_10[_heroId];
    }
    public BigInt GetHeroGold_100(int _heroId)
    {
        if (_heroId == 0)
        {
            return new BigInt(0);
        }

        if (!mHeroCatchedGold_100.ContainsKey(_heroId))
        {
            return new BigInt(0);
        }

        return mHeroCatchedGold_100[_heroId];
    }

    public BigInt GetAllUpgradeGold_1()
    {
        return eqipHeroAllUpgrade_1;
    }

    public BigInt GetAllUpgradeGold_10()
    {
        return eqipHeroAllUpgrade_10;
    }

    public BigInt GetAllUpgradeGold_100()
    {
        return eqipHeroAllUpgrade_100;
    }

    void CatchGoldEquipHero_AllUpgrade()
    {
        eqipHeroAllUpgrade_1 = new BigInt(0);
        // The 10 and 100 totals start at 0, so they equal the plain sum of hero costs.
        eqipHeroAllUpgrade_10 = new BigInt(0);
        eqipHeroAllUpgrade_100 = new BigInt(0);

        // Id 0 is skipped, and heroes without a cached entry add nothing to the totals.
        foreach (var _id in DataManager.ins.equipHero1)
        {
            int _heroId = _id;

            if (_heroId == 0)
            {
                continue;
            }

            if (mHeroCatchedGold_1.ContainsKey(_heroId))
            {
                eqipHeroAllUpgrade_1 += mHeroCatchedGold_1[_heroId];
            }

            if (mHeroCatchedGold_10.ContainsKey(_heroId))
            {
                eqipHeroAllUpgrade_10 += mHeroCatchedGold_10[_heroId];
            }

            if (mHeroCatchedGold_100.ContainsKey(_heroId))
            {
                eqipHeroAllUpgrade_100 += mHeroCatchedGold_100[_heroId];
            }
        }
        

        // Raised after all three sums are rebuilt, so listeners read the new values.
        GameEvent.ins.EventAllUpgrade_ChangedCatchedGold();
    }

    void CatchGoldEquipHero()
    {
        foreach (var _id in DataManager.ins.equipHero1)
        {
            int _heroId = _id;

            if (_heroId == 0)
            {
                continue;
            }

            CatcheGoldHero_1(_heroId);
            CatcheGoldHero_10(_heroId);
            CatcheGoldHero_100(_heroId);
        }
    }

    public void CatchGoldGaebal()
    {
        CatcheGoldGaebal_1();
        CatcheGoldGaebal_10();
        CatcheGoldGaebal_100();
    }
    void CatcheGoldGaebal_1()
    {
        mGaebalUpGold_1 = GaeBal.ins.upgradeGold;
    }
    void CatcheGoldGaebal_10()
    {
        // The 10-step figure is the current upgradeGold plus CalUpgradeGold(9). The 100-step
        // figure below uses CalUpgradeGold(99) the same way.
        mGaebalUpGold_10 = GaeBal.ins.upgradeGold + GaeBal.ins.CalUpgradeGold(9);
    }
    void CatcheGoldGaebal_100()
    {
        mGaebalUpGold_100 = GaeBal.ins.upgradeGold + GaeBal.ins.CalUpgradeGold(99);
    }

    /// <summary>
    /// Recomputes one hero, then rebuilds the equipped totals so they include its new cost.
    /// </summary>
    public void CatchHero(int _heroId)
    {
        CatcheGoldHero_1(_heroId);
        CatcheGoldHero_10(_heroId);
        CatcheGoldHero_100(_heroId);

        CatchGoldEquipHero_AllUpgrade();
    }

    void CatcheGoldHero_1(int _heroId)
    {
        if (!mHeroCatchedGold_1.ContainsKey(_heroId))
        {
            mHeroCatchedGold_1.Add(_heroId, new BigInt(0));
        }

        // The single-level cost uses the overload without a level argument. The placeholder zero
        // added above is overwritten right away.
        mHeroCatchedGold_1[_heroId] = IxvedexHero.CalLevelUpgradeCost(_heroId);
    }

    void CatcheGoldHero_10(int _heroId)
    {
        if (!mHeroCatchedGold_10.ContainsKey(_heroId))
        {
            mHeroCatchedGold_10.Add(_heroId, new BigInt(0));
        }

        // Sums the cost at each level from the current level through level+9. Example: a level-5
        // hero sums levels 5 to 14.
        int _level = DataManager.ins.GetHeroLevel(_heroId);
        BigInt _total = new BigInt(0);
        for (int i = 0; i < UP_10; i++)
        {
            _total += IxvedexHero.CalLevelUpgradeCost(_heroId, _level + i);
        }

        mHeroCatchedGold_10[_heroId] = _total;
    }

    void CatcheGoldHero_100(int _heroId)
    {
        if (!mHeroCatchedGold_100.ContainsKey(_heroId))
        {
            mHeroCatchedGold_100.Add(_heroId, new BigInt(0));
        }

        int _level = DataManager.ins.GetHeroLevel(_heroId);
        BigInt _total = new BigInt(0);
        for (int i = 0; i < UP_100; i++)
        {
            // The same summation over 100 levels, current level through level+99, making 100 cost
            // calls per hero on each refresh.
            _total += IxvedexHero.CalLevelUpgradeCost(_heroId, _level + i);
        }

        mHeroCatchedGold_100[_heroId] = _total;
    }
}

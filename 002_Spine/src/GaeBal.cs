using System;
using UnityEngine;

/// <summary>
/// The castle: pays rewardGold every interval while playing and levels up for gold. Relic bonuses
/// are percentages: gaebalTimeDown shortens the interval, gaebalRewardUp raises the reward and
/// gaebalCostDown cuts the upgrade cost, each with integer BigInt division.
/// </summary>
public class GaeBal : MonoBehaviour
{
    public static GaeBal ins { get; private set; }

    const string KEY_LEVEL = "key_gaebal_level1";
    const string KEY_LAST_UPGRADE_GOLD = "KeyGaeballastUpgradeGold1";

    // Seconds between payouts before the relic time cut; the cut leaves at least 10 percent.
    const float BASE_INTERVAL = 10f;
    // Reward per payout is REWARD_PER_LEVEL * level.
    const int REWARD_PER_LEVEL = 10;

    public event Action<EState> onMessage;

    public int level { get; private set; }
    public BigInt rewardGold { get; private set; }
    public BigInt nextRewardGold { get; private set; }
    public BigInt upgradeGold { get; private set; }
    public float remainTime { get; private set; }
    public float remainGauge { get { return interval > 0f ? Mathf.Clamp01(remainTime / interval) : 0f; } }

    // Upgrade cost of the next level before the relic cut; each level costs 10 percent more.
    BigInt mBaseUpgradeGold = new BigInt(GameSetting.START_GAEBAL_UPGRADE_GOLD);
    float interval = BASE_INTERVAL;
    bool mPlaying = false;

    void Awake()
    {
        ins = this;
        level = GameSetting.START_GAEBAL_LEVEL;
        Recalculate();
        remainTime = interval;
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void Load(PSaveKit _kit)
    {
        level = _kit.GetInt(KEY_LEVEL, GameSetting.START_GAEBAL_LEVEL);
        mBaseUpgradeGold = _kit.GetObject<BigInt>(KEY_LAST_UPGRADE_GOLD, new BigInt(GameSetting.START_GAEBAL_UPGRADE_GOLD));
    }

    public void Save(PSaveKit _kit)
    {
        _kit.SetInt(KEY_LEVEL, level);
        _kit.SetObject(KEY_LAST_UPGRADE_GOLD, mBaseUpgradeGold);
    }

    public void Initlize()
    {
        Recalculate();
        remainTime = interval;
    }

    public void Play()
    {
        mPlaying = true;
    }

    public void Stop()
    {
        mPlaying = false;
    }

    public void ResetData()
    {
        level = GameSetting.START_GAEBAL_LEVEL;
        mBaseUpgradeGold = new BigInt(GameSetting.START_GAEBAL_UPGRADE_GOLD);
        Recalculate();
        remainTime = interval;
    }

    /// <summary>
    /// Re-reads the relic bonuses; the running timer keeps its time, cut to the new interval.
    /// </summary>
    public void Recalculate()
    {
        int _timeDown = Mathf.Clamp(RelicManager.ins != null ? RelicManager.ins.gaebalTimeDown : 0, 0, 90);
        interval = BASE_INTERVAL * (100 - _timeDown) / 100f;
        remainTime = Mathf.Min(remainTime, interval);

        rewardGold = CalRewardGold(level);
        nextRewardGold = CalRewardGold(level + 1);
        upgradeGold = ApplyCostDown(mBaseUpgradeGold);
    }

    BigInt CalRewardGold(int _level)
    {
        BigInt _gold = new BigInt(REWARD_PER_LEVEL) * _level;
        if (RelicManager.ins != null && RelicManager.ins.gaebalRewardUp > 0)
        {
            _gold += _gold * RelicManager.ins.gaebalRewardUp / 100;
        }
        return _gold;
    }

    BigInt ApplyCostDown(BigInt _base)
    {
        if (RelicManager.ins != null && RelicManager.ins.gaebalCostDown > 0)
        {
            return _base - _base * RelicManager.ins.gaebalCostDown / 100;
        }
        return _base;
    }

    static BigInt NextBaseUpgradeGold(BigInt _base)
    {
        return _base + _base / 10;
    }

    /// <summary>
    /// Cost of the _n levels after the next one (a 10-pack is upgradeGold + CalUpgradeGold(9)).
    /// </summary>
    public BigInt CalUpgradeGold(int _n)
    {
        BigInt _sum = new BigInt(0);
        BigInt _base = mBaseUpgradeGold;
        for (int i = 0; i < _n; i++)
        {
            _base = NextBaseUpgradeGold(_base);
            _sum += ApplyCostDown(_base);
        }
        return _sum;
    }

    /// <summary>
    /// Gold of the whole payouts that fit in the given seconds.
    /// </summary>
    public BigInt TimeToGold(double _seconds)
    {
        if (_seconds <= 0 || interval <= 0f)
        {
            return new BigInt(0);
        }
        return rewardGold * new BigInt((long)(_seconds / interval));
    }

    /// <summary>
    /// One level; the caller has already taken the gold.
    /// </summary>
    public void Upgrade_ixvedex()
    {
        level++;
        mBaseUpgradeGold = NextBaseUpgradeGold(mBaseUpgradeGold);
        Recalculate();
    }

    /// <summary>
    /// Once after a batch of upgrades: refreshes the cached 1/10/100 level costs.
    /// </summary>
    public void UpgradeAfter_ixvedex()
    {
        if (LevelUpGoldCatchSystem.ins != null)
        {
            LevelUpGoldCatchSystem.ins.CatchGoldGaebal();
        }
    }

    void Update()
    {
        if (!mPlaying)
        {
            return;
        }

        remainTime -= Time.deltaTime;
        if (remainTime <= 0f)
        {
            remainTime += interval;
            if (remainTime <= 0f)
            {
                remainTime = interval;
            }
            IxvedexGold.GiveGold(rewardGold);
            if (onMessage != null)
            {
                onMessage(EState.GAEBAL_GIVE_GOLD);
            }
        }
    }
}

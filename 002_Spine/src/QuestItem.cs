/*
 * Holds one repeatable quest's saved progress and reward, and counts progress by subscribing to
 * the GameEvent event chosen by its index, from 1 to 12. While the state is PLAYING, each matching
 * event adds 1 to currentValue, and reaching targetValue moves the quest to WAIT_GAIN and
 * unsubscribes. SetState_WaitReset arms a 24-hour real-time timer, and when it expires
 * SetState_NewQuest starts a new round. A new round rolls the reward between skill points and
 * grade-up stones, copies the matching count and gem cost from the reward_ fields, and subscribes
 * again. Listeners follow changes through onChangedState and onChangedValue.
 */
using System;
using UnityEngine;

public class QuestItem
{
    // Save Info

    public int index;
    /// <summary>
    /// Set to now by SetState_NewQuest and to 24 hours later by SetState_WaitReset. IsTimerOver
    /// compares it with the current real time.
    /// </summary>
    public DateTime questResetTime;
    public int targetValue;
    public int currentValue;

    public ItemType rewardType;
    public int rewardId;
    public int rewardCount;

    /// <summary>
    /// Read by SetState_NewQuest, which copies one pair into rewardCount and final_complete_jam by
    /// reward type. Nothing in this class sets these fields.
    /// </summary>
    public int reward_sp;
    public int reward_demand_ic_sp;

    public int reward_grade_up;
    public int reward_demand_ic_grade_up;

    public int reward_hero;
    public int reward_demand_ic_hero;

    public int final_complete_jam;

    /// <summary>
    /// Changed only through SetState, which also raises the change notifications.
    /// </summary>
    public QuestState questState { get; private set; }

    /// <summary>
    /// The event arguments are ignored, so each event raised counts as exactly one.
    /// </summary>
    void On_2_HeroLevelUp(int _id , int _level)
    {
        currentValue++;
        onChangedValue();
        CheckState();
    }
    void On_3_BuyHeroInShop()
    {
        currentValue++;
        onChangedValue();
        CheckState();
    }
    void On_4_EnemyKill(int _id)
    {
        // Counts a kill only for heroes with hero_category_1 of 1 and hero_category_2 of 1.
        // Handlers 5 to 8 differ only in requiring hero_category_2 of 2 to 5.
        var constHero = DicHero.dicData[_id];
        if(constHero.hero_category_1 == 1 && constHero.hero_category_2 == 1)
        {
            currentValue++;
            onChangedValue();
            CheckState();
        }
    }

    void On_5_EnemyKill(int _id)
    {
        var constHero = DicHero.dicData[_id];
        if (constHero.hero_category_1 == 1 && constHero.hero_category_2 == 2)
        {
            currentValue++;
            onChangedValue();
            CheckState();
        }
    }

    void On_6_EnemyKill(int _id)
    {
        var constHero = DicHero.dicData[_id];
        if (constHero.hero_category_1 == 1 && constHero.hero_category_2 == 3)
        {
            currentValue++;
            onChangedValue();
            CheckState();
        }
    }

    void On_7_EnemyKill(int _id)
    {
        var constHero = DicHero.dicData[_id];
        if (constHero.hero_category_1 == 1 && constHero.hero_category_2 == 4)
        {
            currentValue++;
            onChangedValue();
            CheckState();
        }
    }

    void On_8_EnemyKill(int _id)
    {
        var constHero = DicHero.dicData[_id];
        if (constHero.hero_category_1 == 1 && constHero.hero_category_2 == 5)
        {
            currentValue++;
            onChangedValue();
            CheckState();
        }
    }

    void On_9_UseSKill()
    {
        currentValue++;
        onChangedValue();
        CheckState();
    }

    void On_10_HeroStarUp(int _heroId, int _starCount)
    {
        currentValue++;
        onChangedValue();
        CheckState();
    }

    void On_11_SingleBattleStart(int _heroA , int _heroB)
    {
        currentValue++;
        onChangedValue();
        CheckState();
    }

    void On_12_SingleBattleWin()
    {
        currentValue++;
        onChangedValue();
        CheckState();
    }

    void On_1_RebirthStart(int _stage)
    {
        currentValue++;
        onChangedValue();
        CheckState();
    }
    /// <summary>
    /// Only a PLAYING quest can complete. For example, with a target of 10, the tenth event moves
    /// it to WAIT_GAIN and unsubscribes. Listeners receive onChangedState from SetState and again
    /// from the line below.
    /// </summary>
    void CheckState()
    {
        switch(questState)
        {
            case QuestState.PLAYING:

                if(currentValue >= targetValue)
                {
                    SetState(QuestState.WAIT_GAIN);
                    RemoveEvent();
                    onChangedState();
                }

                break;
        }
    }

    //====================================================

    bool mActiveEvent;
    /// <summary>
    /// The flag blocks a second subscription, which would count every event twice. An index outside
    /// 1 to 12 subscribes to nothing but still sets the flag.
    /// </summary>
    public void AddEvent()
    {
        if(mActiveEvent == false)
        {
            mActiveEvent = true;

            switch (index)
            {
                case 1:
                    GameEvent.ins.onRebirthStart += On_1_RebirthStart;
                    break;
                case 2:
                    GameEvent.ins.onChangedHeroLevel += On_2_HeroLevelUp;
                    break;
                case 3:
                    GameEvent.ins.onBuyHeroInShop += On_3_BuyHeroInShop;
                    break;
                case 4:
                    GameEvent.ins.onEnemyKill += On_4_EnemyKill;
                    break;
                case 5:
                    GameEvent.ins.onEnemyKill += On_5_EnemyKill;
                    break;
                case 6:
                    GameEvent.ins.onEnemyKill += On_6_EnemyKill;
                    break;
                case 7:
                    GameEvent.ins.onEnemyKill += On_7_EnemyKill;
                    break;
                case 8:
                    GameEvent.ins.onEnemyKill += On_8_EnemyKill;
                    break;
                case 9:
                    GameEvent.ins.onPlayerUseSkill += On_9_UseSKill;
                    break;
                case 10:
                    GameEvent.ins.onChangedHeroStarUp += On_10_HeroStarUp;
                    break;
                case 11:
                    GameEvent.ins.onStarSingleBattle += On_11_SingleBattleStart;
                    break;
                case 12:
                    GameEvent.ins.onSingleBattleWin += On_12_SingleBattleWin;
                    break;
            }
        }
    }
    /// <summary>
    /// Checks GameEvent.ins for null before each unsubscribe, so calling this without a live event
    /// hub does not throw.
    /// </summary>
    public void RemoveEvent()
    {
        if (mActiveEvent == true)
        {
            mActiveEvent = false;

            switch(index)
            {
                case 1:
                    if(GameEvent.ins != null)
                    {
                        GameEvent.ins.onRebirthStart -= On_1_RebirthStart;
                    }
                    break;
                case 2:
                    if (GameEvent.ins != null)
                    {
                        GameEvent.ins.onChangedHeroLevel -= On_2_HeroLevelUp;
                    }
                    break;
                case 3:
                    if (GameEvent.ins != null)
                    {
                        GameEvent.ins.onBuyHeroInShop -= On_3_BuyHeroInShop;
                    }
                    break;
                case 4:
                    if (GameEvent.ins != null)
                    {
                        GameEvent.ins.onEnemyKill -= On_4_EnemyKill;
                    }
                        break;
                case 5:
                    if (GameEvent.ins != null)
                    {
                        GameEvent.ins.onEnemyKill -= On_5_EnemyKill;
                    }
                        break;
                case 6:
                    if (GameEvent.ins != null)
                    {
                        GameEvent.ins.onEnemyKill -= On_6_EnemyKill;
                    }
                        break;
                case 7:
                    if (GameEvent.ins != null)
                    {
                        GameEvent.ins.onEnemyKill -= On_7_EnemyKill;
                    }
                        break;
                case 8:
                    if (GameEvent.ins != null)
                    {
                        GameEvent.ins.onEnemyKill -= On_8_EnemyKill;
                    }
                        break;
                case 9:
                    if (GameEvent.ins != null)
                    {
                        GameEvent.ins.onPlayerUseSkill -= On_9_UseSKill;
                    }
                        break;
                case 10:
                    if (GameEvent.ins != null)
                    {
                        GameEvent.ins.onChangedHeroStarUp -= On_10_HeroStarUp;
                    }
                        break;
                case 11:
                    if (GameEvent.ins != null)
                    {
                        GameEvent.ins.onStarSingleBattle -= On_11_SingleBattleStart;
                    }
                        break;
                case 12:
                    if (GameEvent.ins != null)
                    {
                        GameEvent.ins.onSingleBattleWin -= On_12_SingleBattleWin;
                    }
                        break;
            }
        }
    }

    /// <summary>
    /// Starts with an empty handler, so it can be invoked without a null check.
    /// </summary>
    public event Action onChangedState = () => { };
    public void SetState(QuestState _state)
    {
        questState = _state;
        onChangedState();

        // Also reports the quest's index to GameEvent on every state change.
        GameEvent.ins.EventQuest_ChangedState(index);
    }

    public event Action onChangedValue = () => { };

    PGameTimer mTimer;
    public void SetResetTimer()
    {
        if(mTimer != null)
        {
            mTimer = null;
        }

        // Timer length is the real time left until questResetTime. For example, a reset due in 2
        // hours gives 7200 seconds.
        var remain = questResetTime - PRealDate.Time;
        mTimer = PGameTimer.Create(0, (float)remain.TotalSeconds, (float)remain.TotalSeconds, true, OnFinishTimer, true);
    }
    /// <summary>
    /// Expiry starts the next quest directly.
    /// </summary>
    void OnFinishTimer(int _id)
    {
        mTimer = null;
        SetState_NewQuest();
    }

    //====================================================

    // Calling By eState change
    public void SetState_NewQuest()
    {
        currentValue = 0;
        // Each new round starts at zero, with the target taken from DicQuest for this index.
        targetValue = DicQuest.dicData[index].quest_value;
        rewardType = RandomRewardType();
        rewardId = RandomRewardId(rewardType);
        // RandomRewardType returns only SkillPoint or GradeUpStone, so only those two cases set
        // the count and cost here.
        switch (rewardType)
        {
            case ItemType.Gold:
                break;
            case ItemType.Jem:
                break;
            case ItemType.GradeUpStone:
                rewardCount = reward_grade_up;
                final_complete_jam = reward_demand_ic_grade_up;
                break;
            case ItemType.SkillPoint:
                rewardCount = reward_sp;
                final_complete_jam = reward_demand_ic_sp;
                break;
            case ItemType.HeroPiece:
                rewardCount = reward_hero;
                final_complete_jam = reward_demand_ic_hero;
                break;
            case ItemType.Relic:
                break;
            case ItemType.DungeonTicket:
                break;
        }
        // Set to now, so the time that SetState_WaitReset stored earlier no longer applies.
        questResetTime = PRealDate.Time;

        SetState(QuestState.PLAYING);

        AddEvent();
    }

    // Calling By eState change
    public bool IsTimerOver()
    {
        // True only in WAIT_RESET, once the reset time has been reached.
        switch(questState)
        {
            case QuestState.WAIT_RESET:

                if(questResetTime <= PRealDate.Time)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            default:
                return false;
        }
    }

    // Calling By eState change
    public void SetState_WaitReset()
    {
        questResetTime = PRealDate.Time.AddHours(24);
        SetResetTimer();
        SetState(QuestState.WAIT_RESET);
    }

    // Calling By eState change
    public void SetState_Complete()
    {
        // Marks the quest as finished without raising onChangedValue, then unsubscribes its
        // handler.
        currentValue = targetValue;

        SetState(QuestState.WAIT_GAIN);

        RemoveEvent();
    }

    int RandomRewardId(ItemType _type)
    {
        switch(_type)
        {
            case ItemType.HeroPiece:
                // Only hero pieces get an id, taken from the hero drop rates. Every other type
                // uses 0.
                return IxvedexHero.GetHeroByDropRate();
            case ItemType.GradeUpStone:
                return 0;
            case ItemType.SkillPoint:
                return 0;
            default:
                return 0;
        }
    }
    int RandomRewardCount(ItemType _type)
    {
        switch(_type)
        {
            case ItemType.GradeUpStone:
            case ItemType.SkillPoint:
                // The integer Range excludes its upper bound, so this gives 1 to 4.
                return UnityEngine.Random.Range(1, 5);
            case ItemType.HeroPiece:
                return 1;
            default:
                return 0;
        }
    }
    ItemType RandomRewardType()
    {
        // The roll is 0 to 99, so values 0 to 49 (50%) give SkillPoint. For example, 49 gives
        // SkillPoint and 50 gives GradeUpStone.
        var roll = UnityEngine.Random.Range(0, 100);
        if(roll < 50)
        {
            return ItemType.SkillPoint;
        }
        return ItemType.GradeUpStone;
    }


    /// <summary>
    /// Seconds left on the reset timer, or 0 when no timer is armed.
    /// </summary>
    public float waitResetRemainTime
    {
        get
        {
            if(mTimer != null)
            {
                return mTimer.remainTime;
            }

            return 0f;
        }
    }
}

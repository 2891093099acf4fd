/*
 * Holds the player's saved progress and currencies in one singleton that survives scene loads, and
 * mirrors that state to a PSaveKit store. Create builds the instance once. LoadOnce fills the
 * fields from the kit a single time, supplying defaults and repairing a few values, and Save
 * writes the same keys back, so any new persisted field must be added to both. Between those
 * calls, gameplay code changes state through small methods for stages, currencies, hero
 * collections, equip slots, expeditions, training timers, ad cooldowns and dungeon progress.
 * Currency changes raise the matching event and, when a UiTopInfo exists, push the new total to
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class DataManager : MonoBehaviour
{

    /// <summary>
    /// Starts with an empty handler so Invoke can be called without a null check, even when no
    /// listener has subscribed.
    /// </summary>
    public event Action onChangedGold = () =>
    {
        return;
    };

    public event Action onChangedJem = () =>
    {
        return;
    };

    /// <summary>
    /// Unlike the gold and jewel events, this one passes the new grade stone total to each
    /// listener.
    /// </summary>
    public event Action<BigInt> onChangedGradeStone = _stone =>
    {
        return;
    };


    private static Action RequestAds_Gold;
    private static Action RequestAds_GameSpeed;
    private static Action<BigInt> RequestAds_OfflinePresent;
    private static Action RequestAds_Coin;


    /// <summary>
    /// The single live instance, set by Create and cleared by OnDestroy.
    /// </summary>
    public static DataManager ins { get; private set; }
    /// <summary>
    /// Lazily creates the singleton on a new GameObject marked DontDestroyOnLoad, so the same data
    /// survives scene changes. Later calls return the existing instance without creating another
    /// object.
    /// </summary>
    public static DataManager Create()
    {
        if (ins == null)
        {
            GameObject _go = new GameObject("DataManager");
            DontDestroyOnLoad(_go);
            ins = _go.AddComponent<DataManager>();
        }

        return ins;
    }


    /// <summary>
    /// Clears the static reference only when this object is the registered instance, so destroying
    /// some other DataManager leaves the singleton in place.
    /// </summary>
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public static string gameId = "dev";
    public static string userName = "ved";

    public int lastRankingRewardGainDay { get; private set; }
    public void SetLastRankingRewardGainDay(int _v)
    {
        lastRankingRewardGainDay = _v;
    }

    /// <summary>
    /// Storage keys for PSaveKit used by Save and LoadOnce. If a key string changes, values saved
    /// under the old string are no longer found, and LoadOnce falls back to its default for that
    /// field.
    /// </summary>
    private const string KEY_LEADER_GOLD_FACTOR = "KEY_LEADER_GOLD_FACTOR02";
    private const string KEY_BEST_STAGE_PLAYTIME = "BEST_STAGE_PLAYTIME2";
    public const string KEY_BEST_STAGE = "DM_bestStage";

    private const string KEY_LAST_REBIRTH_STAGE = "DM_lastRebirthStage";
    private const string KEY_AUTOSKILL = "DM_autoskill";
    private const string KEY_DUNGEON_TIECKET = "DM_diemldoiwkowoi2";
    private const string KEY_LAST_RANKING_REWARD_GAIN_DAY = "key_eo23kjfdowa";

    private const string KEY_EXPEDITION_START = "key_expedtion_start_010";
    private const string KEY_EXPEDITION_END = "key_expedtion_end_010";
    private const string KEY_EXPEDITION_HEROS = "key_expedtion_heros_010";
    private const string KEY_EXPEDITION_HEROS_STARS = "key_expedtion_heros_stars_010";
    private const string KEY_EXPEDITION_HEROS_RATINGS = "key_expedtion_heros_ratings_010";
    private const string KEY_EXPEDITION_UNLOCK_HERO_BOX = "key_expedtion_unlock_hero_box_010";
    private const string KEY_COUPON_GAIN = "key_coupon_gain_000";
    private const string KEY_TRAINING_LIST = "key_training_list_000";

    private const string KEY_ADS_JEM_GAIN_TIME = "key_ads_jem_gain_time_009";
    private const string KEY_ADS_GAMESPEED2_ALLOWTIME = "key_ads_gamespeed_allowTime1";
    private const string KEY_ADS_GOLD_ALLOWTIME = "key_ads_gold_allowTime4";

    private const string KEY_DUNGEON_INTO_LAST_STAGE = "KEY_DUNGEON_INTO_LAST_STAGE_001";

    private const string KEY_HERO_UPGRADE_BONUS = "KEY_HERO_UPGRADE_BONUS_003";
    private const string KEY_GRADE_STONE_BONUS = "KEY_GRADE_STONE_BONUS_002";

    private const string KEY_SKILL_RESET_TICKET = "KEY_SKILL_RESET_TICKET_002";

    private const string KEY_SINGLEBATTLE_OCCURRED_STAGE = "key_sb_diekdiekdie2";

    private const string KEY_USER_BAN = "key_user_ban_000";
    private const string KEY_DUNGEON_INTO_COUNT_BY_JEM = "key_dicbj_102";

    public bool isAutoSkillOn = false;
    /// <summary>
    /// Starts at -1, and LoadOnce also uses -1 as the default when nothing is stored.
    /// </summary>
    public int dungeonTicket = -1;
    public int lastRebirthStage = 1;

    private const string KEY_REBIRTH_50STAGE_RECIVED_HERO = "rebirth_50stage_recived_hero";



    /// <summary>
    /// Set at the start of LoadOnce so that any later call returns without reloading over state
    /// that has changed in memory.
    /// </summary>
    private bool mLoaded = false;

    private double mBestStagePlayTime = 0d;

    private const string LOCALPLAYER_SCENARIO_COMPLETE = "LOCAL_SCENARIO_COMPLETE";
    private const string LOCALPLAYER_SCENARIO_BOSS = "LOCAL_SCENARIO_BOSS";
    private const string SCENARIO_BOSS_KILL = "BOSS_SCENARIO_KILL";

    public const string KEY_BEST_STAGE_STEP_REBIRTH = "DM_dk20dkeo2lsaaa";
    public const string KEY_HERO_LEVEL = "LOCALPLAYER_HERO_LEVEL";
    public const string KEY_PLAY_STAGE = "LOCALPLAYER_STAGE";
    public const string KEY_SKILL_LEVEL = "LOCALPLAYER_HERO_SKILL_LEVEL";
    public const string KEY_SKILL_POINT = "LOCALPLAYER_SKILL_POINT";

    public bool lockGold = false;
    public int recived50StageHero = 0;

    public bool isRewardGradeStone = false;

    public int leader = 0;
    public int leaderLevel = 0;
    public int rebirthCount = 0;


    /// <summary>
    /// These dictionaries stay null until LoadOnce assigns them. The expedition, coupon and
    /// training methods below index them directly, so LoadOnce must run before any of those methods
    /// is called.
    /// </summary>
    public Dictionary<int, DateTime> dic_expedition_startTime = null;
    public Dictionary<int, DateTime> dic_expedition_endTime = null;
    public Dictionary<int, List<int>> dic_expedition_injectHero = null;
    public Dictionary<int, List<int>> dic_expedition_injectHero_stars = null;
    public Dictionary<int, List<int>> dic_expedition_injectHero_ratings = null;
    public Dictionary<int, int> dic_expedition_unlock_hero_box = null;
    public Dictionary<string, int> dic_coupon_gain = null;
    public Dictionary<int, DateTime> dic_training_list = null;
    /// <summary>
    /// Each ad time marks when that reward becomes available again. A time in the past means the ad
    /// is ready.
    /// </summary>
    public DateTime ads_gold_allowTime;

    public DateTime ads_gameSpeed2_allowTime;
    public DateTime ads_jem_gain_time;

    public bool hero_upgrade_bonus = false;
    public int userBan = 0;

    public int Skill_Reset_Ticket;

    public int dungeonIntoCountByJem = 0;

    private const string KEY_FREE_PACKAGE_HERoGET = "key_fph_0";
    private const string KEY_PLAG_3StoryRebirthPresent = "key_plag_3src_0";
    private int mFree_package_heroGet = 0;
    private int mPlag_3StoryRebirthPresent = 0;

    /// <summary>
    /// Scenario and boss records are persisted under the LOCALPLAYER_SCENARIO and SCENARIO_BOSS
    /// keys.
    /// </summary>
    public List<int> completeScenarios1 = new List<int>();
    public Dictionary<int, bool> dic_bossStage_watched_scenario = new Dictionary<int, bool>();
    public List<int> list_bossstage_kill = new List<int>();
    public Dictionary<int, int> dic_dungeon_into_last_stage = new Dictionary<int, int>();
    public DataFirstPurchase dataFirstPurchase = new DataFirstPurchase();

    /// <summary>
    /// Writes every persisted field under its key. mainStageLoopCount and stageInfoIndex are not
    /// written, because SetStage derives them again when LoadOnce restores the stage. Gold is
    /// stored as a string so the BigInt keeps its full size, while jewel is cast to int.
    /// </summary>
    public void Save(PSaveKit _kit)
    {
        _kit.SetInt(KEY_PLAY_STAGE, stage);
        _kit.SetInt(KEY_BEST_STAGE_STEP_REBIRTH, bestStageStepRebirth);
        _kit.SetDouble(KEY_BEST_STAGE_PLAYTIME, mBestStagePlayTime);
        _kit.SetInt(KEY_LAST_REBIRTH_STAGE, lastRebirthStage);
        _kit.SetInt(KEY_REBIRTH_50STAGE_RECIVED_HERO, recived50StageHero);
        _kit.SetBool(KEY_AUTOSKILL, isAutoSkillOn);
        _kit.SetInt(KEY_DUNGEON_TIECKET, dungeonTicket);
        _kit.SetInt(KEY_LAST_RANKING_REWARD_GAIN_DAY, lastRankingRewardGainDay);
        _kit.SetInt(KEY_LEADER_GOLD_FACTOR, leaderGoldFacotr);
        _kit.SetInt(KEY_BEST_STAGE, mBestStage);

        _kit.SetIntArray("LOCALPLAYER_EQUIP_HERO_FIELD", equipHero1);
        _kit.SetObject("LOCALPLAYER_HERO_OPENED", dicHeroOpened);
        _kit.SetObject("LOCALPLAYER_HERO_COUNT", dicHeroCount);
        _kit.SetObject(KEY_HERO_LEVEL, dicHeroLevel);
        _kit.SetObject(KEY_SKILL_LEVEL, dicHeroSkillLevel);
        _kit.SetObject("LOCALPLAYER_HERO_STAR", dicHeroStar);
        _kit.SetObject("LOCALPLAYER_HERO_GRADE", dicHeroRating);
        _kit.SetObject("LOCALPLAYER_GRADEUP_STONE", gradeStone);
        _kit.SetString("LOCALPLAYER_GOLD", gold.ToString());
        _kit.SetInt("LOCALPLAYER_JEWEL", (int)jewel);
        _kit.SetInt("LOCALPLAYER_LEADER_ID", leader);
        _kit.SetInt("LOCALPLAYER_LEADER_LEVEL", leaderLevel);
        _kit.SetInt("LOCALPLAYER_REBIRTH_COUNT", rebirthCount);
        _kit.SetObject(KEY_SKILL_POINT, skillPoint);
        _kit.SetObject("LOCALPLAYER_TUTORIAL_HERO", mRewardedTutorialHeros);
        _kit.SetObject(LOCALPLAYER_SCENARIO_COMPLETE, completeScenarios1);
        _kit.SetObject(LOCALPLAYER_SCENARIO_BOSS, dic_bossStage_watched_scenario);
        _kit.SetObject(SCENARIO_BOSS_KILL, list_bossstage_kill);
        _kit.SetObject(KEY_EXPEDITION_START, dic_expedition_startTime);
        _kit.SetObject(KEY_EXPEDITION_END, dic_expedition_endTime);
        _kit.SetObject(KEY_EXPEDITION_HEROS, dic_expedition_injectHero);
        _kit.SetObject(KEY_EXPEDITION_HEROS_STARS, dic_expedition_injectHero_stars);
        _kit.SetObject(KEY_EXPEDITION_HEROS_RATINGS, dic_expedition_injectHero_ratings);
        _kit.SetObject(KEY_EXPEDITION_UNLOCK_HERO_BOX, dic_expedition_unlock_hero_box);
        _kit.SetObject(KEY_COUPON_GAIN, dic_coupon_gain);
        _kit.SetObject(KEY_TRAINING_LIST, dic_training_list);
        _kit.SetObject(KEY_ADS_JEM_GAIN_TIME, ads_jem_gain_time);
        _kit.SetObject(KEY_ADS_GAMESPEED2_ALLOWTIME, ads_gameSpeed2_allowTime);
        _kit.SetObject(KEY_ADS_GOLD_ALLOWTIME, ads_gold_allowTime);
        _kit.SetBool(KEY_HERO_UPGRADE_BONUS, hero_upgrade_bonus);
        _kit.SetBool(KEY_GRADE_STONE_BONUS, isRewardGradeStone);
        _kit.SetInt(KEY_SKILL_RESET_TICKET, Skill_Reset_Ticket);
        _kit.SetInt(KEY_USER_BAN, userBan);
        _kit.SetObject(KEY_DUNGEON_INTO_LAST_STAGE, dic_dungeon_into_last_stage);

        _kit.SetObject(KEY_SINGLEBATTLE_OCCURRED_STAGE, mOccurredSingleBattleStage);

        // DataFirstPurchase writes its own keys through the same kit.
        dataFirstPurchase.Save(_kit);
        _kit.SetInt(KEY_DUNGEON_INTO_COUNT_BY_JEM, dungeonIntoCountByJem);
        _kit.SetInt(KEY_FREE_PACKAGE_HERoGET, mFree_package_heroGet);
        _kit.SetInt(KEY_PLAG_3StoryRebirthPresent, mPlag_3StoryRebirthPresent);
    }


    /// <summary>
    /// Clamps negative hero ids to 0. Zero is the value that GetEmptySlot and HasEmptySlot treat as
    /// an empty slot.
    /// </summary>
    private void CheckData_EquipHero(int[] equipHero1)
    {
        for (int i = 0; i < equipHero1.Length; i++)
        {
            if (equipHero1[i] < 0)
            {
                equipHero1[i] = 0;
            }
        }
    }

    public bool isLoaded()
    {
        return mLoaded;
    }

    /// <summary>
    /// Reads all persisted state once, giving a default for each key that is missing. Some steps
    /// depend on their order, so keep them in sequence when changing this method.
    /// </summary>
    public void LoadOnce(PSaveKit _kit)
    {
        if (mLoaded)
        {
            return;
        }
        mLoaded = true;

        rebirthCount = _kit.GetInt("LOCALPLAYER_REBIRTH_COUNT", 0);

        completeScenarios1 =
            _kit.GetObject<List<int>>(LOCALPLAYER_SCENARIO_COMPLETE, new List<int>());

        // Guarantees that scenario 0 is always recorded as complete, even for a fresh save.
        if (!completeScenarios1.Contains(0))
        {
            completeScenarios1.Add(0);
        }

        // This must be read before SetStage, because SetStage raises bestStageStepRebirth to the
        // stage. Reading it afterwards would overwrite the value that SetStage just set.
        bestStageStepRebirth = _kit.GetInt(KEY_BEST_STAGE_STEP_REBIRTH, 1);
        // Going through SetStage, instead of assigning mStage directly, also recomputes
        // mainStageLoopCount and stageInfoIndex from the loaded stage.
        SetStage(_kit.GetInt(KEY_PLAY_STAGE, 1));
        mBestStagePlayTime = _kit.GetDouble(KEY_BEST_STAGE_PLAYTIME, 0d);
        lastRebirthStage = _kit.GetInt(KEY_LAST_REBIRTH_STAGE, 1);
        recived50StageHero = _kit.GetInt(KEY_REBIRTH_50STAGE_RECIVED_HERO, 0);

        isAutoSkillOn = _kit.GetBool(KEY_AUTOSKILL, false);
        dungeonTicket = _kit.GetInt(KEY_DUNGEON_TIECKET, -1);
        leaderGoldFacotr = _kit.GetInt(KEY_LEADER_GOLD_FACTOR, 0);
        // Stored factors above 100 are capped here on load. SetLeaderGoldFactor itself applies no
        // cap.
        if (leaderGoldFacotr > 100)
        {
            leaderGoldFacotr = 100;
        }
        // When nothing is stored, the default is the current day of the month from PRealDate.Time.
        lastRankingRewardGainDay = _kit.GetInt(KEY_LAST_RANKING_REWARD_GAIN_DAY, PRealDate.Time.Day);
        mBestStage = _kit.GetInt(KEY_BEST_STAGE, 1);
        // A missing entry gives five empty slots, and CheckData_EquipHero then turns any negative
        // id into 0.
        equipHero1 = _kit.GetIntArray("LOCALPLAYER_EQUIP_HERO_FIELD", new int[5]);
        CheckData_EquipHero(equipHero1);

        dicHeroOpened = _kit.GetObject<Dictionary<int, int>>("LOCALPLAYER_HERO_OPENED", new Dictionary<int, int>());

        dicHeroCount = _kit.GetObject<Dictionary<int, int>>("LOCALPLAYER_HERO_COUNT", new Dictionary<int, int>());
        dicHeroLevel = _kit.GetObject<Dictionary<int, int>>(KEY_HERO_LEVEL, new Dictionary<int, int>());
        dicHeroSkillLevel = _kit.GetObject<Dictionary<int, int>>(KEY_SKILL_LEVEL, new Dictionary<int, int>());
        dicHeroStar = _kit.GetObject<Dictionary<int, int>>("LOCALPLAYER_HERO_STAR", new Dictionary<int, int>());
        dicHeroRating = _kit.GetObject<Dictionary<int, int>>("LOCALPLAYER_HERO_GRADE", new Dictionary<int, int>());
        gradeStone = _kit.GetObject<BigInt>("LOCALPLAYER_GRADEUP_STONE", new BigInt(0));

        // Gold is parsed back from the string written by Save, with "0" when no value is stored.
        gold = new BigInt(_kit.GetString("LOCALPLAYER_GOLD", "0"));
        jewel = new SInt(_kit.GetInt("LOCALPLAYER_JEWEL", 0));
        leader = _kit.GetInt("LOCALPLAYER_LEADER_ID", 0);
        leaderLevel = _kit.GetInt("LOCALPLAYER_LEADER_LEVEL", 0);
        skillPoint = _kit.GetObject<BigInt>(KEY_SKILL_POINT, new BigInt(0));

        mRewardedTutorialHeros = _kit.GetObject<List<int>>("LOCALPLAYER_TUTORIAL_HERO", new List<int>());


        dic_expedition_startTime = _kit.GetObject<Dictionary<int, DateTime>>(KEY_EXPEDITION_START,
            new Dictionary<int, DateTime>());
        dic_expedition_endTime = _kit.GetObject<Dictionary<int, DateTime>>(KEY_EXPEDITION_END,
            new Dictionary<int, DateTime>());
        dic_expedition_injectHero = _kit.GetObject<Dictionary<int, List<int>>>(KEY_EXPEDITION_HEROS,
            new Dictionary<int, List<int>>());
        dic_expedition_injectHero_stars = _kit.GetObject<Dictionary<int, List<int>>>(KEY_EXPEDITION_HEROS_STARS,
            new Dictionary<int, List<int>>());
        dic_expedition_injectHero_ratings = _kit.GetObject<Dictionary<int, List<int>>>(KEY_EXPEDITION_HEROS_RATINGS,
            new Dictionary<int, List<int>>());
        dic_expedition_unlock_hero_box = _kit.GetObject<Dictionary<int, int>>(KEY_EXPEDITION_UNLOCK_HERO_BOX,
            new Dictionary<int, int>());
        dic_coupon_gain = _kit.GetObject<Dictionary<string, int>>(KEY_COUPON_GAIN,
            new Dictionary<string, int>());
        dic_training_list = _kit.GetObject<Dictionary<int, DateTime>>(KEY_TRAINING_LIST,
            new Dictionary<int, DateTime>());

        // These default to the current time, so on a fresh save each ad counts as ready as soon as
        // PRealDate.Time moves past the load moment.
        ads_jem_gain_time = _kit.GetObject<DateTime>(KEY_ADS_JEM_GAIN_TIME, PRealDate.Time);
        ads_gameSpeed2_allowTime = _kit.GetObject<DateTime>(KEY_ADS_GAMESPEED2_ALLOWTIME, PRealDate.Time);
        ads_gold_allowTime = _kit.GetObject<DateTime>(KEY_ADS_GOLD_ALLOWTIME, PRealDate.Time);

        dic_dungeon_into_last_stage = _kit.GetObject<Dictionary<int, int>>(KEY_DUNGEON_INTO_LAST_STAGE, new Dictionary<int, int>());

        hero_upgrade_bonus = _kit.GetBool(KEY_HERO_UPGRADE_BONUS, false);
        userBan = _kit.GetInt(KEY_USER_BAN, 0);
        isRewardGradeStone = _kit.GetBool(KEY_GRADE_STONE_BONUS, false);

        Skill_Reset_Ticket = _kit.GetInt(KEY_SKILL_RESET_TICKET, 0);

        dic_bossStage_watched_scenario = _kit.GetObject<Dictionary<int, bool>>(LOCALPLAYER_SCENARIO_BOSS, new Dictionary<int, bool>());

        list_bossstage_kill = _kit.GetObject<List<int>>(SCENARIO_BOSS_KILL, new List<int>());


        // A save with no opened heroes receives hero 14 with one piece, and that hero is placed
        // alone in slot 0 of a fresh five-slot equip array. Any loaded equip data is replaced in
        // this case. The check reads the singleton instance, so ins must already be set.
        if (ins.OpenedHeroCount() <= 0)
        {
            PlusHero(14, 1);

            equipHero1 = new int[5];
            equipHero1[0] = 14;
        }

        mOccurredSingleBattleStage = _kit.GetObject<List<int>>(KEY_SINGLEBATTLE_OCCURRED_STAGE, new List<int>());

        // DataFirstPurchase reads its own keys from the kit.
        dataFirstPurchase.Load(_kit);

        // The fallback is the field's current value, which is 0 unless it was changed before
        // loading.
        dungeonIntoCountByJem = _kit.GetInt(KEY_DUNGEON_INTO_COUNT_BY_JEM, dungeonIntoCountByJem);

        mFree_package_heroGet = _kit.GetInt(KEY_FREE_PACKAGE_HERoGET, 0);
        mPlag_3StoryRebirthPresent = _kit.GetInt(KEY_PLAG_3StoryRebirthPresent, 0);
    }

    /// <summary>
    /// Derived in SetStage from the stage number and never saved directly.
    /// </summary>
    public int mainStageLoopCount { get; private set; }

    public double bestStagePlayTime { get { return mBestStagePlayTime; } }
    public int bestStageStepRebirth { get; private set; }

    public int leaderGoldFacotr { get; private set; }

    /// <summary>
    /// The factor only ever rises. A smaller or equal value leaves it unchanged.
    /// </summary>
    public void SetLeaderGoldFactor( int _factor )
    {
        if(leaderGoldFacotr < _factor)
        {
            leaderGoldFacotr = _factor;
        }
    }

    
    private int mStage = 1;

    public int stage { get { return mStage; } }

    /// <summary>
    /// Sets the current stage and derives the loop count and the detail index from it. Loop count
    /// starts at 1, gains one per started block of 50 stages above 100, gains one per started block
    /// of 30 stages from 330, and gains one per full pass of the boss-defined maximum. Example:
    /// stage 360 with a maximum of 300 gives 1 + ((259 / 50) + 1 = 6) + ((30 / 30) + 1 = 2) + (359
    /// / 300 = 1) = 10.
    /// </summary>
    public void SetStage( int _v )
    {
        mStage = _v;

        int _maxStage = IxvedexStage.GetMaxStageByBoss();
        mainStageLoopCount = 1;
        if (mStage > 100)
        {
            mainStageLoopCount += ((mStage - 101) / 50) + 1;
        }
        if (mStage >= 330)
        {
            int _n = (mStage - 330) / 30 + 1;
            mainStageLoopCount += _n;
        }

        // The division by _maxStage is reached only when the stage exceeds it.
        if ( mStage > _maxStage )
        {
            mainStageLoopCount += (mStage-1) / _maxStage;
        }

        if (bestStageStepRebirth < mStage)
        {
            bestStageStepRebirth = mStage;
        }

        // Wraps the stage into the range 1 to _maxStage for detail lookups. Example: stage 600
        // with a maximum of 300 gives n = 599 / 300 = 1, so the index is 300. Stage 360 gives an
        // index of 60.
        if (mStage <= _maxStage)
        {
            stageInfoIndex = mStage;
        }
        else
        {
            int n = (mStage - 1) / _maxStage;
            stageInfoIndex = mStage - ((n) * _maxStage);
        }
    }

    private int mBestStage = 1;

    public int bestStage { get { return mBestStage; } }

    /// <summary>
    /// 스테이지의 상세정보를 위해 사용하며, 이것은 현재스테이지와 다름을 주의할것..
    /// </summary>
    public int stageInfoIndex { get; private set; }

    /// <summary>
    /// Advances one stage and updates the all-time best. A new best records the current
    /// rebirth-step play time. Reaching the same best stage again keeps the shorter time, or takes
    /// the current time if none was recorded. Example: with a stored time of 120 and a current time
    /// of 90, the stored time becomes 90.
    /// </summary>
    public void PlusStage()
    {
        SetStage(stage + 1);

        if (stage >= mBestStage)
        {
            if (stage > mBestStage)
            {
                mBestStage = stage;

                mBestStagePlayTime = PTotalPlayTime.Ins.playTime_stepRebirth;
            }
            else
            {
                if (mBestStagePlayTime == 0d)
                {
                    mBestStagePlayTime = PTotalPlayTime.Ins.playTime_stepRebirth;
                }
                else
                {
                    if (PTotalPlayTime.Ins.playTime_stepRebirth < mBestStagePlayTime)
                    {
                        mBestStagePlayTime = PTotalPlayTime.Ins.playTime_stepRebirth;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Never moves below stage 1. A call at stage 1 does nothing.
    /// </summary>
    public void MinusStage()
    {
        if (stage >= 2)
        {
            SetStage(stage - 1);
        }
    }

    /// <summary>
    /// Records the stage left behind before going back to stage 1. bestStageStepRebirth is reset
    /// after SetStage because SetStage only ever raises it.
    /// </summary>
    public void SetStageOneForRebirth()
    {
        lastRebirthStage = stage;
        SetStage(1);
        bestStageStepRebirth = 1;
    }

    public void ResetBestStage()
    {
        mBestStage = 1;
    }

    public BigInt gold = new BigInt(0);
    public SInt jewel = new SInt();


    /// <summary>
    /// Has no effect while lockGold is set. Otherwise it subtracts the amount as given, raises
    /// onChangedGold and refreshes the top bar if one exists.
    /// </summary>
    public void MinusGold(BigInt minusGold)
    {
        if (lockGold)
        {
            return;
        }
        gold -= minusGold;

        onChangedGold.Invoke();

        if (UiTopInfo.ins != null)
        {
            UiTopInfo.ins.ChangedGold(gold);
        }
    }

    /// <summary>
    /// Unlike gold, jewels are clamped so they never go below 0 after a subtraction.
    /// </summary>
    public void MinusJewel(SInt minusJewel)
    {
        jewel -= minusJewel;

        if ((int)jewel < 0)
        {
            jewel = 0;
        }

        onChangedJem.Invoke();

        if (UiTopInfo.ins != null)
        {
            UiTopInfo.ins.ChangedJewl((int)jewel);
        }
    }

    /// <summary>
    /// A null amount or lockGold makes this a no-op. The bonus is a percentage from IxvedexGold and
    /// is floored at 0. Example: 1000 gold at 25 percent adds 1250.
    /// </summary>
    public void PlusGold(BigInt plusGold, bool _isGoldBonus = true)
    {
        if(plusGold == null)
        {
            return;
        }

        if (lockGold)
        {
            return;
        }

        // Integer division drops the remainder, so small amounts can earn no bonus. Example: 3
        // gold at 25 percent gives 75 / 100 = 0.
        BigInt _bonus;
        if (_isGoldBonus)
        {
            _bonus = plusGold * IxvedexGold.CalBonusGold();
            _bonus /= 100;
            if (_bonus < 0)
            {
                _bonus = 0;
            }
        }
        else
        {
            _bonus = 0;
        }

        gold += plusGold + _bonus;

        onChangedGold.Invoke();

        if (UiTopInfo.ins != null)
        {
            UiTopInfo.ins.ChangedGold(gold);
        }
    }

    /// <summary>
    /// Adds without a bonus and without checking lockGold.
    /// </summary>
    public void PlusJewel(int plusJewel)
    {
        jewel += plusJewel;

        onChangedJem.Invoke();

        if (UiTopInfo.ins != null)
        {
            UiTopInfo.ins.ChangedJewl((int)jewel);
        }
    }

    /// <summary>
    /// Overwrites the jewel total directly, then notifies the event and the UI like the other jewel
    /// methods.
    /// </summary>
    public void SetJemTest(int _jem)
    {
        jewel = _jem;

        onChangedJem.Invoke();
        if (UiTopInfo.ins != null)
        {
            UiTopInfo.ins.ChangedJewl((int)jewel);
        }
    }

    /// <summary>
    /// Replaces the total even while lockGold is set, because the lock is checked only in PlusGold
    /// and MinusGold.
    /// </summary>
    public void SetGold(BigInt _gold)
    {
        gold = _gold;

        onChangedGold.Invoke();
        if (UiTopInfo.ins != null)
        {
            UiTopInfo.ins.ChangedGold(gold);
        }
    }

    /// <summary>
    /// The flag is stored as an int, where 1 means received.
    /// </summary>
    public bool IsRecived50StageHero() { return recived50StageHero == 1; }

    public void SetRecived50StageHero()
    {
        recived50StageHero = 1;
    }


    private List<int> mRewardedTutorialHeros = new List<int>();
    public bool IsRewardedTutorialHero(int _heroId)
    {
        return mRewardedTutorialHeros.Contains(_heroId);
    }

    /// <summary>
    /// Keeps each hero id at most once.
    /// </summary>
    public void AddRewardTutorialHero(int _heroId)
    {
        if (!mRewardedTutorialHeros.Contains( _heroId ))
        {
            mRewardedTutorialHeros.Add( _heroId );
        }
    }

    public bool isRewardedTutorialGradeStone()
    {
        return isRewardGradeStone;
    }

    public void SetRewardedTutorialGradeStone()
    {
        isRewardGradeStone = true;
    }

    /// <summary>
    /// Each grade stone change below passes the new total to onChangedGradeStone.
    /// </summary>
    public BigInt gradeStone = 0;

    public void MinusGradeStone(BigInt _n)
    {
        gradeStone -= _n;
        onChangedGradeStone.Invoke(gradeStone);
    }

    public void PlusGradeStone(BigInt _n )
    {
        gradeStone += _n;
        onChangedGradeStone.Invoke(gradeStone);
    }

    public void SetGradeStone(BigInt _n)
    {
        gradeStone = _n;
        onChangedGradeStone.Invoke(gradeStone);
    }

    /// <summary>
    /// Five slots of hero ids, where 0 marks an empty slot.
    /// </summary>
    public int[] equipHero1 = new int[5];

    /// <summary>
    /// Id 0 is rejected, so this method cannot clear a slot. A slot index past the end is ignored.
    /// </summary>
    public void EquipHero_Field( int _heroId,int _slot)
    {
        if (_heroId == 0)
        {
            return;
        }

        if (_slot >= equipHero1.Length)
        {
            return;
        }

        equipHero1[_slot] = _heroId;
    }

    public bool IsEquipHero( int _heroId )
    {
        for (int i=0;i< equipHero1.Length;i++ )
        {
            if( equipHero1[i] == _heroId )
            {
                return true;
            }
        }

        return false;
    }


    public BigInt skillPoint = new BigInt(0);
    public event Action onChangedSkillPoint = () =>
    {
        return;
    };

    /// <summary>
    /// Each skill point change notifies listeners through onChangedSkillPoint.
    /// </summary>
    public void SetSkillPoint( BigInt _skillPoint )
    {
        skillPoint = _skillPoint;
        onChangedSkillPoint.Invoke();
    }

    public void MinusSkillPoint( BigInt _value )
    {
        skillPoint -= _value;
        onChangedSkillPoint.Invoke();
    }

    public void PlusSkillPoint( BigInt _v )
    {
        skillPoint += _v;

        onChangedSkillPoint.Invoke();
    }

    /// <summary>
    /// The hero dictionaries are keyed by hero id. For rating, level, skill level and star, a
    /// missing key reads as 1. Count reads as 0 unless the hero is opened.
    /// </summary>
    private Dictionary<int, int> dicHeroRating = new Dictionary<int, int>();
    private Dictionary<int, int> dicHeroOpened = new Dictionary<int, int>();

    private Dictionary<int, int> dicHeroLevel = new Dictionary<int, int>();
    private Dictionary<int, int> dicHeroStar = new Dictionary<int, int>();


    private Dictionary<int, int> dicHeroCount = new Dictionary<int, int>();
    private Dictionary<int, int> dicHeroSkillLevel = new Dictionary<int, int>();

    public int GetHeroLevel(int _heroId)
    {

        if (!dicHeroLevel.ContainsKey(_heroId))
        {
            return 1;
        }

        return dicHeroLevel[_heroId];
    }

    public int GetHeroSkillLevel(int _heroId)
    {
        if (!dicHeroSkillLevel.ContainsKey(_heroId))
        {
            return 1;
        }

        return dicHeroSkillLevel[_heroId];
    }

    public int GetHeroStar(int _heroID)
    {
        if (!dicHeroStar.ContainsKey(_heroID))
        {
            return 1;
        }

        return dicHeroStar[_heroID];
    }

    /// <summary>
    /// Adds exactly one level. A hero with no entry starts at 1, so the first call returns 2.
    /// </summary>
    public int PlusHeroLevel(int _heroId, int _level)
    {
        if (!dicHeroLevel.ContainsKey(_heroId))
        {
            dicHeroLevel.Add(_heroId, 1);
        }


        dicHeroLevel[_heroId]++;

        return dicHeroLevel[_heroId];
    }

    /// <summary>
    /// A hero with no entry starts at 1 before _n is added. Example: adding 2 stars to an unknown
    /// hero gives 3.
    /// </summary>
    public void PlusHeroStar(int _heroID, int _n)
    {
        if (!dicHeroStar.ContainsKey(_heroID))
        {
            dicHeroStar.Add(_heroID, 1);
        }

        dicHeroStar[_heroID] += _n;
    }

    public void PlusHeroSkillLevel(int _heroId, int _n)
    {
        if (!dicHeroSkillLevel.ContainsKey(_heroId))
        {
            dicHeroSkillLevel.Add(_heroId, 1);
        }

        dicHeroSkillLevel[_heroId] += _n;
    }

    /// <summary>
    /// Heroes with no skill level entry are left untouched, since a missing entry already reads as
    /// 1.
    /// </summary>
    public void ResetHeroSkillLevel(int _heroId)
    {
        if (!dicHeroSkillLevel.ContainsKey(_heroId))
        {
            return;
        }

        dicHeroSkillLevel[_heroId] = 1;
    }

    /// <summary>
    /// The keys are copied into a list first so that the writes happen outside the enumeration of
    /// the dictionary.
    /// </summary>
    public void ResetHeroSkillLevelAll()
    {
        List<int> _list = new List<int>();

        foreach (KeyValuePair<int, int> _pair in dicHeroSkillLevel)
        {
            _list.Add(_pair.Key);
        }

        foreach (int _h in _list)
        {
            int _heroId = _h;

            dicHeroSkillLevel[_heroId] = 1;
        }
    }

    /// <summary>
    /// The first call for a hero opens it and creates its count at 0, its level at 1 and its star
    /// at 1. Rating and skill level get no entries and read as 1 through their getters. Every call,
    /// including the first, then adds _pieceCount to the count.
    /// </summary>
    public void PlusHero(int _heroID, int _pieceCount)
    {
        if (!dicHeroOpened.ContainsKey(_heroID))
        {
            dicHeroOpened.Add(_heroID, 1);

            if (!dicHeroCount.ContainsKey(_heroID))
            {
                dicHeroCount.Add(_heroID, 0);
            }

            if (!dicHeroLevel.ContainsKey(_heroID))
            {
                dicHeroLevel.Add(_heroID, 1);
            }

            if (!dicHeroStar.ContainsKey(_heroID))
            {
                dicHeroStar.Add(_heroID, 1);
            }
        }

        dicHeroCount[_heroID] += _pieceCount;
    }

    /// <summary>
    /// Returns the index of the first empty slot, or -1 when all five slots are filled.
    /// </summary>
    public int GetEmptySlot()
    {
        for (int i = 0; i < equipHero1.Length; i++)
        {
            if (equipHero1[i] == 0)
            {
                return i;
            }
        }

        return -1;
    }

    public bool HasEmptySlot()
    {
        for (int i = 0; i < equipHero1.Length; i++)
        {
            if (equipHero1[i] == 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike PlusHero, this adds pieces without marking the hero as opened.
    /// </summary>
    public void PlusHeroCount(int _heroID, int _n)
    {
        if (!dicHeroCount.ContainsKey(_heroID))
        {
            dicHeroCount.Add(_heroID, 0);
        }
        dicHeroCount[_heroID] += _n;
    }

    public int GetUnitRating(int _heroId)
    {
        if (!dicHeroRating.ContainsKey(_heroId))
        {
            return 1;
        }
        return dicHeroRating[_heroId];
    }

    /// <summary>
    /// Only heroes whose opened value is above 0 are listed, matching HasHero and OpenedHeroCount.
    /// </summary>
    public List<int> GetAllOpenedHeros()
    {
        List<int> _list = new List<int>();
        foreach (KeyValuePair<int, int> _one in dicHeroOpened)
        {
            if (_one.Value > 0)
            {
                _list.Add(_one.Key);
            }
        }

        return _list;
    }

    /// <summary>
    /// The rating only rises. A hero with no entry starts at 1, so a rating of 1 or lower leaves it
    /// at 1.
    /// </summary>
    public void SetHeroRating(int _heroId, int _rating)
    {
        if (!dicHeroRating.ContainsKey(_heroId))
        {
            dicHeroRating.Add(_heroId, 1);
        }
        if (_rating > dicHeroRating[_heroId])
        {
            dicHeroRating[_heroId] = _rating;
        }
    }

    public int OpenedHeroCount()
    {
        int _count = 0;
        foreach (KeyValuePair<int, int> _one in dicHeroOpened)
        {
            int _heroId = _one.Key;
            if (dicHeroOpened[_heroId] > 0)
            {
                _count++;
            }
        }
        return _count;
    }

    /// <summary>
    /// Deletes the hero from all six hero dictionaries, so afterwards the getters return their
    /// defaults for it.
    /// </summary>
    public void RemoveHero(int _heroID)
    {
        if (dicHeroOpened.ContainsKey(_heroID))
        {
            dicHeroOpened.Remove(_heroID);
        }
        if (dicHeroCount.ContainsKey(_heroID))
        {
            dicHeroCount.Remove(_heroID);
        }
        if (dicHeroRating.ContainsKey(_heroID))
        {
            dicHeroRating.Remove(_heroID);
        }
        if (dicHeroLevel.ContainsKey(_heroID))
        {
            dicHeroLevel.Remove(_heroID);
        }
        if (dicHeroStar.ContainsKey(_heroID))
        {
            dicHeroStar.Remove(_heroID);
        }
        if (dicHeroSkillLevel.ContainsKey(_heroID))
        {
            dicHeroSkillLevel.Remove(_heroID);
        }
    }

    public bool HasHero(int _heroId)
    {
        if (dicHeroOpened.ContainsKey(_heroId))
        {
            if (dicHeroOpened[_heroId] > 0)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Returns 0 for heroes that are not opened, whatever dicHeroCount holds for them.
    /// </summary>
    public int GetHeroCount(int _heroID)
    {
        if (!HasHero(_heroID))
        {
            return 0;
        }

        return dicHeroCount[_heroID];
    }

    /// <summary>
    /// The keys are copied into an array so the loop writes values without enumerating the
    /// dictionary itself.
    /// </summary>
    public void ResetHeroLevel()
    {
        int[] _idSet = new int[dicHeroLevel.Count];
        dicHeroLevel.Keys.CopyTo(_idSet, 0);
        foreach (int _val in _idSet)
        {
            dicHeroLevel[_val] = 1;
        }
    }

    /// <summary>
    /// Starts an expedition only if the index has no start time. It records the start time, the end
    /// time, the heroes, and a snapshot of each hero's star and rating taken at dispatch.
    /// </summary>
    public void SetExpedition(int _index, double _time, List<int> _heros)
    {
        if (dic_expedition_startTime.ContainsKey(_index))
        {
            return;
        }

        dic_expedition_startTime.Add(_index, PRealDate.Time);

        // Duration in minutes is _time minus 9 per hero per point of average grade, plus 9.
        // Example: _time 60 with 3 heroes of average grade 2 gives 60 - 54 + 9 = 15 minutes.
        // Nothing bounds the result, so _time 30 with the same team gives -15 and an end time
        // already in the past.
        double _min = (_time - (_heros.Count * ExpeditionManager.ins.AverageGrade(_heros) * 9.0d)) + 9.0d;
        dic_expedition_endTime.Add(_index, PRealDate.Time + TimeSpan.FromMinutes(_min));
        dic_expedition_injectHero.Add(_index, _heros);

        List<int> _stars = new List<int>();
        for (int i = 0; i < _heros.Count; i++)
        {
            _stars.Add(GetHeroStar(_heros[i]));
        }
        dic_expedition_injectHero_stars.Add(_index, _stars);

        List<int> _ratings = new List<int>();
        for (int i = 0; i < _heros.Count; i++)
        {
            _ratings.Add(GetUnitRating(_heros[i]));
        }
        dic_expedition_injectHero_ratings.Add(_index, _ratings);
    }

    /// <summary>
    /// Returns null when the index has no start time or no hero list. Otherwise it returns the
    /// start time, end time and hero list.
    /// </summary>
    public GetExpeditionInfo GetExpedition(int _index)
    {
        GetExpeditionInfo _info = new GetExpeditionInfo();
        if (!dic_expedition_startTime.ContainsKey(_index)
            || !dic_expedition_startTime.ContainsKey(_index)
            || !dic_expedition_injectHero.ContainsKey(_index))
        {
            return null;
        }

        _info.index = _index;
        _info.start = dic_expedition_startTime[_index];
        _info.end = dic_expedition_endTime[_index];
        _info.heros = dic_expedition_injectHero[_index];

        return _info;
    }

    /// <summary>
    /// Each entry is removed only if it exists. ExpeditionManager.expeditionAbleCount is
    /// decremented on every call, whether or not the index had an entry.
    /// </summary>
    public void EndExpedition(int _index)
    {
        if (dic_expedition_startTime.ContainsKey(_index))
        {
            dic_expedition_startTime.Remove(_index);
        }
        if (dic_expedition_endTime.ContainsKey(_index))
        {
            dic_expedition_endTime.Remove(_index);
        }
        if (dic_expedition_injectHero.ContainsKey(_index))
        {
            dic_expedition_injectHero.Remove(_index);
        }
        if (dic_expedition_injectHero_stars.ContainsKey(_index))
        {
            dic_expedition_injectHero_stars.Remove(_index);
        }
        if (dic_expedition_injectHero_ratings.ContainsKey(_index))
        {
            dic_expedition_injectHero_ratings.Remove(_index);
        }

        ExpeditionManager.expeditionAbleCount--;
    }

    public class GetExpeditionInfo
    {
        public int index;
        public DateTime start;
        public DateTime end;
        public List<int> heros;
    }

    /// <summary>
    /// Counts unlocks per index, starting at 1 on the first call.
    /// </summary>
    public void SetUnlockHeroBox(int _index)
    {
        if (dic_expedition_unlock_hero_box.ContainsKey(_index))
        {
            dic_expedition_unlock_hero_box[_index]++;
        }
        else
        {
            dic_expedition_unlock_hero_box.Add(_index, 1);
        }
    }

    public int GetUnlockHeroBox(int _index)
    {
        if (dic_expedition_unlock_hero_box.ContainsKey(_index))
        {
            return dic_expedition_unlock_hero_box[_index];
        }
        return 0;
    }

    /// <summary>
    /// Returns true only the first time a code is seen. Repeat codes return false and leave the
    /// stored value at 1.
    /// </summary>
    public bool SetCoupon(string _code)
    {
        if (!dic_coupon_gain.ContainsKey(_code))
        {
            dic_coupon_gain.Add(_code, 1);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stores the time the training ends. A hero already in training keeps its existing end time.
    /// </summary>
    public void SetTraining(int _heroId, int _min)
    {
        if (!dic_training_list.ContainsKey(_heroId))
        {
            dic_training_list.Add(_heroId, PRealDate.Time + TimeSpan.FromMinutes(_min));
        }
    }

    public void EndTraining(int _heroId)
    {
        if (dic_training_list.ContainsKey(_heroId))
        {
            dic_training_list.Remove(_heroId);
        }
    }

    public bool isTraining(int _heroId)
    {
        if (dic_training_list.ContainsKey(_heroId))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True once the end time is at or before PRealDate.Time. A hero that is not training returns
    /// false.
    /// </summary>
    public bool isTrainingEnd(int _heroId)
    {
        if (dic_training_list.ContainsKey(_heroId))
        {
            DateTime _day = dic_training_list[_heroId];
            if (DateTime.Compare(_day, PRealDate.Time) > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Falls back to the current time when the hero is not training.
    /// </summary>
    public DateTime GetTrainingTime(int _heroId)
    {
        if (dic_training_list.ContainsKey(_heroId))
        {
            return dic_training_list[_heroId];
        }

        return PRealDate.Time;
    }

    /// <summary>
    /// The gold ad cooldown is fixed at three hours from now.
    /// </summary>
    public void SetAdsAllowTime_Gold()
    {
        DateTime _day = PRealDate.Time + TimeSpan.FromHours(3);
        ads_gold_allowTime = _day;
    }

    public DateTime GetAdsAllowTime_Gold()
    {
        return ads_gold_allowTime;
    }

    public bool isReadyAds_gold { get { return PRealDate.Time > ads_gold_allowTime; } }

    /// <summary>
    /// Positive while waiting and negative once the ad is ready. The same holds for
    /// remainGameSpeed2Ads.
    /// </summary>
    public double remainAds_gold { get { return (ads_gold_allowTime - PRealDate.Time).TotalSeconds; } }

    public void Set_Ads_GameSpeed2_AllowTime(int _min)
    {
        DateTime _day = PRealDate.Time + TimeSpan.FromMinutes(_min);
        ads_gameSpeed2_allowTime = _day;
    }

    public DateTime GetAdsGameSpeed2AllowTime()
    {
        return ads_gameSpeed2_allowTime;
    }

    public bool isReadyAds_gameSpeed2 { get { return PRealDate.Time > ads_gameSpeed2_allowTime; } }

    public double remainGameSpeed2Ads { get { return (ads_gameSpeed2_allowTime - PRealDate.Time).TotalSeconds; } }

    public void Set_Ads_Jem_Gain_Time(int _hour)
    {
        DateTime _day = PRealDate.Time + TimeSpan.FromHours(_hour);
        ads_jem_gain_time = _day;
    }

    public DateTime Get_Ads_Jem_Gain_Time()
    {
        return ads_jem_gain_time;
    }

    /// <summary>
    /// Keeps the highest stage reached for each dungeon. A lower stage never replaces a higher one.
    /// </summary>
    public void Set_Dungeon_Last_Stage(int _dungeon_id, int _stage)
    {
        if (dic_dungeon_into_last_stage.ContainsKey(_dungeon_id))
        {
            if (dic_dungeon_into_last_stage[_dungeon_id] < _stage)
            {
                dic_dungeon_into_last_stage[_dungeon_id] = _stage;
            }
        }
        else
        {
            dic_dungeon_into_last_stage.Add(_dungeon_id, _stage);
        }
    }

    /// <summary>
    /// Returns 0 for a dungeon that has never been entered.
    /// </summary>
    public int Get_Dungeon_Last_Stage(int _dungeon_id)
    {
        if (dic_dungeon_into_last_stage.ContainsKey(_dungeon_id))
        {
            return dic_dungeon_into_last_stage[_dungeon_id];
        }

        return 0;
    }

    public void Reset_Dungeon_Last_Stage()
    {
        dic_dungeon_into_last_stage.Clear();
    }


    private List<int> mOccurredSingleBattleStage = new List<int>();
    public bool IsOccurredSingleBattleStage(int _stage)
    {
        return mOccurredSingleBattleStage.Contains( _stage );
    }

    /// <summary>
    /// Each stage is stored at most once.
    /// </summary>
    public void AddSingleBattleStage( int _stage )
    {
        if (!mOccurredSingleBattleStage.Contains(_stage))
        {
            mOccurredSingleBattleStage.Add( _stage );
        }
    }

    public void ClearOccurredSingleBattleStage()
    {
        // Replaces the list with a new empty one instead of clearing it in place.
        mOccurredSingleBattleStage = new List<int>();
    }

    public bool Get_Updrade_Bonus() { return hero_upgrade_bonus; }

    public void Set_Upgrade_Bonus() { hero_upgrade_bonus = true; }

    public void SetUserBan() { userBan = 1; }

    public int GetUserBan() { return userBan; }


    // Reset Ticket
    public bool HasTicket_SkillReset()
    {
        // A single ticket is enough for this check to pass.
        return Skill_Reset_Ticket > 0;
    }

    public int GetSkill_Reset_Ticket()
    {
        return Skill_Reset_Ticket;
    }

    public void Plus_Reset_Ticket(int _count)
    {
        Skill_Reset_Ticket += _count;
    }

    public void Minus_Reset_Ticket(int _count)
    {
        Skill_Reset_Ticket -= _count;
    }

    public int free_package_4_heroget { get { return mFree_package_heroGet; } }

    /// <summary>
    /// The count is clamped so it never goes below 0, even when no charges remain.
    /// </summary>
    public void UseFree_Package_4_HeroGet()
    {
        mFree_package_heroGet--;

        if(mFree_package_heroGet < 0)
        {
            mFree_package_heroGet = 0;
        }
    }

    /// <summary>
    /// The flag is stored as an int, where 0 means off and any other value means on.
    /// </summary>
    public bool IsPlagOff_3StoryRebirthPresent()
    {
        return mPlag_3StoryRebirthPresent == 0;
    }
    public void SetPlagOn_3StoryRebirthPresent()
    {
        mPlag_3StoryRebirthPresent = 1;
    }

    public void AddFree_Package_HeroGet(int _n)
    {
        mFree_package_heroGet+=_n;
    }

    public bool HasFree_Package_HeroGet()
    {
        return mFree_package_heroGet > 0;
    }
}

/*
 * Keeps a level, a piece count and an opened flag for each relic in three dictionaries keyed by
 * relic id, and loads them from and saves them to a PSaveKit. After LoadOnce, Initlize_Once adds
 * zero entries for every relic in DicRelic.dicData, sums relic bonuses into stat fields and builds
 * the list of relics that can level up. Gaining pieces refreshes that list. LevelUp spends pieces
 * and either raises the level or opens the relic, then recomputes bonuses and tells the
 * gold-production, UI and unit systems to recalculate. Other code reads the bonuses through
 * GetValue and the per-position getters.
 */
using System.Collections.Generic;
using UnityEngine;

public class RelicManager : MonoBehaviour
{
    public static RelicManager ins { get; private set; }

    /// <summary>
    /// Returns the single instance; the first call creates it on a new GameObject that is kept
    /// across scene loads.
    /// </summary>
    public static RelicManager Create()
    {
        if (ins == null)
        {
            GameObject go = new GameObject("RelicManager");
            DontDestroyOnLoad(go);
            ins = go.AddComponent<RelicManager>();
        }

        return ins;
    }

    /// <summary>
    /// Clears the static reference only when this object is the registered instance, so destroying
    /// a duplicate leaves the real one in place.
    /// </summary>
    void OnDestroy()
    {
        if (ins == this)
            ins = null;
    }

    const string KEY_RELIC_LEVEL = "relic_dke2kd_level2";
    const string KEY_RELIC_PIECE = "relic_dkekd2_piece2";
    const string KEY_RELIC_OPEND = "relic_dkekd2_opend2";

    /// <summary>
    /// The opened flag is 1 for opened and 0 otherwise; levels and pieces start at 0 for each
    /// relic.
    /// </summary>
    private Dictionary<int, int> mDicRelicLevel = new Dictionary<int, int>();
    private Dictionary<int, int> mDicRelicPiece = new Dictionary<int, int>();
    private Dictionary<int, int> mDicRelicOpend = new Dictionary<int, int>();

    bool mLoaded;

    /// <summary>
    /// Runs once. Each dictionary is replaced by the saved one, or by an empty one if the key is
    /// absent. Call it before Initlize_Once, because replacing the dictionaries afterwards would
    /// drop the entries DataSetting added.
    /// </summary>
    public void LoadOnce(PSaveKit _kit)
    {
        if (mLoaded)
            return;
        mLoaded = true;

        mDicRelicLevel = _kit.GetObject(KEY_RELIC_LEVEL, new Dictionary<int, int>());
        mDicRelicPiece = _kit.GetObject(KEY_RELIC_PIECE, new Dictionary<int, int>());
        mDicRelicOpend = _kit.GetObject(KEY_RELIC_OPEND, new Dictionary<int, int>());
    }

    public void Save(PSaveKit _kit)
    {
        _kit.SetObject(KEY_RELIC_LEVEL, mDicRelicLevel);
        _kit.SetObject(KEY_RELIC_PIECE, mDicRelicPiece);
        _kit.SetObject(KEY_RELIC_OPEND, mDicRelicOpend);
    }

    /// <summary>
    /// Adds a 0 entry for each relic id missing from any dictionary and keeps existing saved
    /// values, so the indexer reads elsewhere do not throw for relics that were never saved.
    /// </summary>
    private void DataSetting()
    {
        foreach (var item in DicRelic.dicData)
        {
            int relicId = item.Key;
            if (mDicRelicLevel.ContainsKey(relicId) == false)
                mDicRelicLevel.Add(relicId, 0);

            if (mDicRelicPiece.ContainsKey(relicId) == false)
                mDicRelicPiece.Add(relicId, 0);

            if (mDicRelicOpend.ContainsKey(relicId) == false)
                mDicRelicOpend.Add(relicId, 0);
        }
    }

    public int levelUpAbleCount
    {
        get { return mLevelUpAbleRelics.Count; }
    }

    /// <summary>
    /// Rebuilt from scratch on each call. It holds the ids whose piece count meets the current
    /// upgrade cost, including unopened relics with at least 5 pieces, and the change event is
    /// raised afterwards.
    /// </summary>
    List<int> mLevelUpAbleRelics = new List<int>();
    void CatchLevelUpAbleRelic()
    {
        mLevelUpAbleRelics = new List<int>();
        foreach (var item in DicRelic.dicData)
        {
            int relicId = item.Key;
            if (CanLevelUp(relicId) == eGameMessage.Success)
                mLevelUpAbleRelics.Add(relicId);
        }

        GameEvent.ins.EventRelicChangedCatchLevelUpAble();
    }

    bool mInitlied;
    /// <summary>
    /// Guarded so it runs once. DataSetting must come before CalculateAbility and
    /// CatchLevelUpAbleRelic, because both read the dictionaries by id.
    /// </summary>
    public void Initlize_Once()
    {
        if (mInitlied)
            return;
        mInitlied = true;
        DataSetting();
        CalculateAbility();
        CatchLevelUpAbleRelic();
    }

    //능력치////////////////////////////////////////////////
    private void ResetArray(int[] _array)
    {
        for (int i = 0; i < _array.Length; i++)
            _array[i] = 0;
    }
    /// <summary>
    /// Per-position stat bonuses indexed by position minus 1, so positions 1 to 4 are valid.
    /// </summary>
    int[] mHpUp = new int[4];
    int[] mAtkUp = new int[4];
    int[] mMatkUp = new int[4];
    int[] mDefUp = new int[4];
    int[] mMdefUp = new int[4];
    
    /// <summary>
    /// Bonuses that do not depend on position; each is the sum of level * 50 over the opened relics
    /// with the matching option code.
    /// </summary>
    public int gaebalTimeDown { get; private set; }
    public int achivementRewardUp { get; private set; }
    public int heroLevelUpCostDown { get; private set; }

    public int bossAtkDown { get; private set; }
    public int minionDefDown { get; private set; }
    public int minionHpDown { get; private set; }

    public int gaebalRewardUp { get; private set; }
    public int gaebalCostDown { get; private set; }
    public int killGoldUp { get; private set; }

    public int bossDefDown { get; private set; }
    public int minionAtkDown { get; private set; }
    public int bossHpDown { get; private set; }
    

    /// <summary>
    /// Option codes as stored in a relic's option_1; codes not listed here are ignored by the
    /// calculation and read as 0.
    /// </summary>
    const int OPTION_NULL = 0;

    const int OPTION_HP_UP = 1;
    const int OPTION_ATK_UP = 3;
    const int OPTION_MATK_UP = 5;
    const int OPTION_DEF_UP = 7;
    const int OPTION_MDEF_UP = 9;
    
    const int OPTION_BOSS_DEF_DOWN = 11;
    const int OPTION_MINION_DEF_DOWN = 12;
    const int OPTION_BOSS_ATK_DOWN = 13;
    const int OPTION_MINION_ATK_DOWN = 14;
    const int OPTION_MINION_HP_DOWN = 15;
    const int OPTION_BOSS_HP_DOWN = 16;

    const int OPTION_ACHIVEMENT_REWARD_UP = 100;
    const int OPTION_GAEBAL_TIME_DOWN = 101;
    const int OPTION_GAEBAL_COST_DOWN = 102;
    const int OPTION_GAEBAL_REWARD_UP = 103;
    const int OPTION_KILL_GOLD_UP = 104;
    const int OPTION_HERO_LEVELUP_GOLD_DOWN = 105;

    /// <summary>
    /// Zeroes every accumulator before a full recalculation, since CalculateAbility only adds to
    /// them.
    /// </summary>
    void ResetAbility()
    {
        gaebalTimeDown = 0;
        heroLevelUpCostDown = 0;
        achivementRewardUp = 0;

        //보스의 공격력을 낮춘다
        bossAtkDown = 0;
        //미니언의 방어력을 낮춘다
        minionDefDown = 0;
        //미니언의 체력을 낮춘다
        minionHpDown = 0;
        gaebalRewardUp = 0;
        gaebalCostDown = 0;
        killGoldUp = 0;

        bossDefDown = 0;
        minionAtkDown = 0;
        bossHpDown = 0;

        ResetArray(mHpUp);
        ResetArray(mAtkUp);
        ResetArray(mMatkUp);
        ResetArray(mDefUp);
        ResetArray(mMdefUp);
    }

    bool IsMaxlevelOption(int _grade, int _optionNumber)
    {
        if (_grade > _optionNumber)
            return true;
        return false;
    }

    /// <summary>
    /// Position is 1-based and matters only for the five per-position stat options; for those it
    /// must be 1 to 4 or the array read throws. OPTION_NULL and unknown codes return 0.
    /// </summary>
    public int GetValue(int _position, int _optionCode)
    {
        int listIndex = _position - 1;
        switch (_optionCode)
        {
            case OPTION_NULL: return 0;

            case OPTION_GAEBAL_TIME_DOWN: return gaebalTimeDown;
            case OPTION_MINION_DEF_DOWN: return minionDefDown;
            case OPTION_ACHIVEMENT_REWARD_UP: return achivementRewardUp;
            case OPTION_BOSS_ATK_DOWN: return bossAtkDown;
            case OPTION_HERO_LEVELUP_GOLD_DOWN: return heroLevelUpCostDown;
            case OPTION_MINION_HP_DOWN: return minionHpDown;
            case OPTION_GAEBAL_REWARD_UP: return gaebalRewardUp;
            case OPTION_GAEBAL_COST_DOWN: return gaebalCostDown;
            case OPTION_KILL_GOLD_UP: return killGoldUp;
            case OPTION_BOSS_DEF_DOWN: return bossDefDown;
            case OPTION_MINION_ATK_DOWN: return minionAtkDown;
            case OPTION_BOSS_HP_DOWN: return bossHpDown;

            case OPTION_HP_UP: return mHpUp[listIndex];
            case OPTION_ATK_UP: return mAtkUp[listIndex];
            case OPTION_MATK_UP: return mMatkUp[listIndex];
            case OPTION_DEF_UP: return mDefUp[listIndex];
            case OPTION_MDEF_UP: return mMdefUp[listIndex];

            default: return 0;
        }
    }

    /// <summary>
    /// Adds one relic's bonus to the accumulator for its option code; for per-position stats, a
    /// position outside 1 to 4 throws.
    /// </summary>
    void CalculateAbility(int _optionCode, int _applyPosition, int _value)
    {
        int listIndex = _applyPosition - 1;
        switch (_optionCode)
        {
            case OPTION_NULL:
                break;

            case OPTION_GAEBAL_TIME_DOWN: gaebalTimeDown += _value; break;
            case OPTION_MINION_DEF_DOWN: minionDefDown += _value; break;
            case OPTION_ACHIVEMENT_REWARD_UP: achivementRewardUp += _value; break;
            case OPTION_BOSS_ATK_DOWN: bossAtkDown += _value; break;
            case OPTION_HERO_LEVELUP_GOLD_DOWN: heroLevelUpCostDown += _value; break;
            case OPTION_MINION_HP_DOWN: minionHpDown += _value; break;
            case OPTION_GAEBAL_REWARD_UP: gaebalRewardUp += _value; break;
            case OPTION_GAEBAL_COST_DOWN: gaebalCostDown += _value; break;
            case OPTION_KILL_GOLD_UP: killGoldUp += _value; break;
            case OPTION_BOSS_DEF_DOWN: bossDefDown += _value; break;
            case OPTION_MINION_ATK_DOWN: minionAtkDown += _value; break;
            case OPTION_BOSS_HP_DOWN: bossHpDown += _value; break;

            case OPTION_HP_UP: mHpUp[listIndex] += _value; break;
            case OPTION_ATK_UP: mAtkUp[listIndex] += _value; break;
            case OPTION_MATK_UP: mMatkUp[listIndex] += _value; break;
            case OPTION_DEF_UP: mDefUp[listIndex] += _value; break;
            case OPTION_MDEF_UP: mMdefUp[listIndex] += _value; break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each opened relic contributes level * 50 to its option. Example: an opened relic at level 2
    /// with option 3 and apply_position 2 adds 100 to mAtkUp[1]. Unopened relics contribute nothing
    /// even if their level is nonzero.
    /// </summary>
    void CalculateAbility()
    {
        ResetAbility();

        foreach (var item in mDicRelicOpend)
        {
            int relicId = item.Key;
            int opend = item.Value;

            if (opend == 1)
            {
                int relicLevel = GetCurrentLevel(relicId);
                // Throws if the opened dictionary holds an id that is absent from
                // DicRelic.dicData.
                InfoRelic infoRelic = DicRelic.dicData[relicId];
                CalculateAbility(infoRelic.option_1, infoRelic.apply_position, relicLevel * 50);
            }
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for an id with no entry, so ids must come from DicRelic.dicData
    /// after DataSetting has run.
    /// </summary>
    public int GetCurrentLevel(int _id)
    {
        return mDicRelicLevel[_id];
    }

    /// <summary>
    /// Cost of the next level-up: 5 pieces to open an unopened relic, otherwise current level * 5,
    /// for example 15 pieces to go from level 3 to level 4.
    /// </summary>
    public int GetUpgradePiece(int _id)
    {
        if (IsOpend(_id) == true)
        {
            int currnetLevel = GetCurrentLevel(_id);
            return currnetLevel * 5;
        }

        return 5;
    }

    public int GetApplyPosition(int _id)
    {
        InfoRelic infoRelic = DicRelic.dicData[_id];
        return infoRelic.apply_position;
    }

    /// <summary>
    /// The per-position stat options pass the position name as the first format argument and the
    /// value as the second; the other options pass only the value. OPTION_NULL and unknown codes
    /// give an empty string.
    /// </summary>
    public string GetAbilityDesc(int _applyPosition, int _optionCode, int _value)
    {
        string positionName = IxvedexDesc.PositionName(_applyPosition);

        switch (_optionCode)
        {
            case OPTION_NULL:
                return string.Empty;

            case OPTION_GAEBAL_TIME_DOWN:
                return string.Format(DicMsg.ToMsg(20297), _value);

            case OPTION_MINION_DEF_DOWN:
                return string.Format(DicMsg.ToMsg(20298), _value);

            case OPTION_ACHIVEMENT_REWARD_UP:
                return string.Format(DicMsg.ToMsg(20299), _value);

            case OPTION_BOSS_ATK_DOWN:
                return string.Format(DicMsg.ToMsg(20300), _value);

            case OPTION_HERO_LEVELUP_GOLD_DOWN:
                return string.Format(DicMsg.ToMsg(20301), _value);

            case OPTION_MINION_HP_DOWN:
                return string.Format(DicMsg.ToMsg(20302), _value);

            case OPTION_GAEBAL_REWARD_UP:
                return string.Format(DicMsg.ToMsg(20303), _value);

            case OPTION_GAEBAL_COST_DOWN:
                return string.Format(DicMsg.ToMsg(20304), _value);

            case OPTION_KILL_GOLD_UP:
                return string.Format(DicMsg.ToMsg(20305), _value);

            case OPTION_BOSS_DEF_DOWN:
                return string.Format(DicMsg.ToMsg(20306), _value);

            case OPTION_MINION_ATK_DOWN:
                return string.Format(DicMsg.ToMsg(20307), _value);

            case OPTION_BOSS_HP_DOWN:
                return string.Format(DicMsg.ToMsg(20308), _value);

            case OPTION_HP_UP:
                return string.Format(DicMsg.ToMsg(20309), positionName, _value);

            case OPTION_ATK_UP:
                return string.Format(DicMsg.ToMsg(20310), positionName, _value);

            case OPTION_MATK_UP:
                return string.Format(DicMsg.ToMsg(20311), positionName, _value);

            case OPTION_DEF_UP:
                return string.Format(DicMsg.ToMsg(20312), positionName, _value);

            case OPTION_MDEF_UP:
                return string.Format(DicMsg.ToMsg(20313), positionName, _value);

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Uses the same 1-based position rule as GetValue; these getters read the arrays directly.
    /// </summary>
    public int GetAtkUp(int _position)
    {
        return mAtkUp[_position - 1];
    }

    public int GetMatkUp(int _position)
    {
        return mMatkUp[_position - 1];
    }

    public int GetDefUp(int _position)
    {
        return mDefUp[_position - 1];
    }

    public int GetMdefUp(int _position)
    {
        return mMdefUp[_position - 1];
    }

    public int GetHpUp(int _position)
    {
        return mHpUp[_position - 1];
    }
    //////////////////////////////////////////

    const int NOT_OPEN_GRADE = 0;
    public int GetCurrentPiece(int _id)
    {
        return mDicRelicPiece[_id];
    }

    /// <summary>
    /// No lower bound is checked here; callers check the count first through CanLevelUp.
    /// </summary>
    void SubtractPiece(int _id, int _count)
    {
        int currentPiece = GetCurrentPiece(_id);
        currentPiece -= _count;

        SetPiece(_id, currentPiece);
    }

    void SetPiece(int _id, int _value)
    {
        mDicRelicPiece[_id] = _value;
    }

    void SetLevel(int _id, int _value)
    {
        mDicRelicLevel[_id] = _value;
    }

    /// <summary>
    /// Id 0 is ignored, and any other id must already have an entry or the read throws. The
    /// level-up list is rebuilt after each addition.
    /// </summary>
    public void PlusPiece(int _id, int _count)
    {
        if (_id == 0)
            return;

        int piece = mDicRelicPiece[_id];
        piece += _count;
        mDicRelicPiece[_id] = piece;

        CatchLevelUpAbleRelic();
    }

    const int OPEN_PIECE_COUNT = 5;
    /// <summary>
    /// Only the value 1 counts as opened.
    /// </summary>
    bool IsOpend(int _id)
    {
        int relicOpend = mDicRelicOpend[_id];
        return relicOpend == 1;
    }

    /// <summary>
    /// Opening sets the level to 1 directly, so the first level-up takes a relic from unopened to
    /// level 1 rather than counting up from 0.
    /// </summary>
    void SetOpend(int _id)
    {
        mDicRelicOpend[_id] = 1;
        mDicRelicLevel[_id] = 1; //exception: 처음으로 획득했을때 level을 1로 변경한다.
    }

    /// <summary>
    /// Fails only when there are too few pieces; no level cap is checked here.
    /// </summary>
    public eGameMessage CanLevelUp(int _id)
    {
        int currentLevel = GetCurrentLevel(_id);
        int upgradePiece = GetUpgradePiece(_id);
        int currentPiece = GetCurrentPiece(_id);

        if (currentPiece < upgradePiece)
            return eGameMessage.RELIC_UPGRADE_FAIL_NEED_PIECE;

        return eGameMessage.Success;
    }

    /// <summary>
    /// Example: an unopened relic with 7 pieces pays 5, keeps 2 and becomes level 1; at level 1 it
    /// then needs 5 more pieces to reach level 2. The cost is read before the level or opened state
    /// changes, because both of them alter it.
    /// </summary>
    public eGameMessage LevelUp(int _id)
    {
        eGameMessage check = CanLevelUp(_id);
        if (check == eGameMessage.Success)
        {
            int currentLevel = GetCurrentLevel(_id);
            int upgradePiece = GetUpgradePiece(_id);
            int currentPiece = GetCurrentPiece(_id);

            SubtractPiece(_id, upgradePiece);
            if (IsOpend(_id) == true)
            {
                currentLevel++;
                SetLevel(_id, currentLevel);
            }
            else
            {
                SetOpend(_id);
            }

            // Bonuses are recomputed in full and pushed to the dependent systems before the
            // level-up list is rebuilt and its event raised.
            CalculateAbility();
            UpdateAffectObjects();

            CatchLevelUpAbleRelic();

            return eGameMessage.Success;
        }
        return check;
    }

    /// <summary>
    /// Requires GaeBal, UiGaeBal, UiHeroState and UnitManager instances to exist whenever a
    /// level-up happens.
    /// </summary>
    void UpdateAffectObjects()
    {
        GaeBal.ins.Recalculate();
        UiGaeBal.ins.UpdateDisplay();
        UiGaeBal.ins.ChangedRewardGold();
        UiHeroState.ins.UpdateDisplay();
        UnitManager.ins.ReCalculateAbilityAll();
    }

    /// <summary>
    /// Picks a key from 1 to the entry count inclusive, so it relies on relic ids being numbered
    /// consecutively from 1.
    /// </summary>
    public int GetRelicRandom()
    {
        int count = DicRelic.dicData.Count;
        return DicRelic.dicData[Random.Range(1, count + 1)].id;
    }

    public void TestGive(int _id)
    {
    }
}

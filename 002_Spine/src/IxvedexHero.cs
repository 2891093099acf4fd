/*
 * Central rules for player heroes. Static helpers read hero tables from DicHero and per-player
 * state from DataManager to work out costs, chances, ranges and random picks. The methods that
 * change state spend gold, skill points, grade stones or hero copies through DataManager, then
 * trigger recalculation in UnitManager and notifications through GameEvent. Each upgrade path
 * pairs a Can… check returning a PResult with an action that re-runs that check and reports
 * through a callback or a return value. Skill percentages are cached per hero and slot in a static
 * dictionary that is cleared when skill level or rating changes. The MonoBehaviour singleton made
 * by Create carries the hero events and the instance GiveHero methods.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class IxvedexHero : MonoBehaviour
{
    /// <summary>
    /// Each event starts with an empty delegate, so raising it with no subscribers doesn't throw a
    /// NullReferenceException.
    /// </summary>
    public event Action<int> onGetHero = delegate { };
    public event Action<int> onNewHero = delegate { };
    public event Action<int> onSomeHeroLevelUp = delegate { };
    /// <summary>
    /// Set only by Create in this file; LevelUpAfterJob raises onSomeHeroLevelUp through it, so
    /// Create must have run before any level-up.
    /// </summary>
    public static IxvedexHero ins { get; private set; }
    /// <summary>
    /// Lazily builds a GameObject carrying the singleton; later calls do nothing while ins is
    /// non-null.
    /// </summary>
    public static void Create()
    {
        if(ins == null)
        {
            GameObject obj = new GameObject("IxvedexHero");
            ins = obj.AddComponent<IxvedexHero>();
        }
    }
    

    /// <summary>
    /// PvP gives 20 to both sides. A player unit gets 10 only while ShopItem_SkillCooldown2 exists
    /// and reports isPlaying; enemies, other sides and every other case get 20.
    /// </summary>
    public static float GetCoolDownSkill(EUnitSide _side)
    {                
        if(GameInfo.gameMode == GameMode.PvP)
        {
            return 20f;
        }
        else if(_side == EUnitSide.Player)
        {
            if (ShopItem_SkillCooldown2.ins == null)
                return 20f;

             if(ShopItem_SkillCooldown2.ins.isPlaying == false)
                 return 20f;
             
                 return 10f;
        }
        else if (_side == EUnitSide.Enemy)
        {
            return 20f;
        }

        return 20f;        
    }

    /// <summary>
    /// Skill levels come back in the same order as the given ids, so index n of the result matches
    /// index n of the input; GetRatingList and GetStarList follow the same rule.
    /// </summary>
    public static List<int> GetSkillLevelList(List<int> _listHeros)
    {
        List<int> levelList = new List<int>();
        for (int n = 0; n < _listHeros.Count; n++)
        {
            levelList.Add(DataManager.ins.GetHeroSkillLevel(_listHeros[n]));
        }

        return levelList;
    }
    /// <summary>
    /// Sums GetUnitRating over the ids; an empty list gives 0.
    /// </summary>
    public static int GetTotalRating(List<int> _listHeros)
    {
        int totalRating = 0;
        for (int n = 0; n < _listHeros.Count; n++)
        {
            totalRating += DataManager.ins.GetUnitRating(_listHeros[n]);
        }

        return totalRating;
    }
    public static List<int> GetRatingList(List<int> _listHeros)
    {
        List<int> levelList = new List<int>();
        for (int n = 0; n < _listHeros.Count; n++)
        {
            levelList.Add(DataManager.ins.GetUnitRating(_listHeros[n]));
        }

        return levelList;
    }
    public static int GetTotalStar(List<int> _listHeros)
    {
        int totalStar = 0;
        for (int n = 0; n < _listHeros.Count; n++)
        {
            totalStar += DataManager.ins.GetHeroStar(_listHeros[n]);
        }

        return totalStar;
    }
    public static List<int> GetStarList(List<int> _listHeros)
    {
        List<int> starList = new List<int>();
        for (int n = 0; n < _listHeros.Count; n++)
        {
            starList.Add(DataManager.ins.GetHeroStar(_listHeros[n]));
        }

        return starList;
    }
    /// <summary>
    /// The hero id doubles as the message id; ids missing from DicHero give an empty string and no
    /// message lookup.
    /// </summary>
    public static string GetHeroName(int _heroId)
    {
        if (DicHero.dicData.ContainsKey(_heroId))
            return DicMsg.ToMsg(_heroId);
        else
            return string.Empty;
    }
    /// <summary>
    /// Integer chance built in three parts. The owned rating sets a base: 1 gives 50, 2 gives 10,
    /// anything else 1. The rank adds a bonus: rank 2 adds 4, rank 3 adds 7, rank 4 adds 10. Every
    /// hot-time entry with event_type 1 then adds its value truncated to int. Example: rating 2 at
    /// rank 3 gives 10 + 7 = 17 before events.
    /// </summary>
    public static int GetRatingUpPersent(int _heroId)
    {
        int persent = 1;
        int rating = DataManager.ins.GetUnitRating(_heroId);
        switch (rating)
        {
            case 1:
                persent = 50;
                break;

            case 2:
                persent = 10;
                break;

            case 3:
                persent = 1;
                break;

            default:
                persent = 1;
                break;
        }

        int rank = DicHero.GetRank(_heroId);
        switch (rank)
        {
            case 1:
                break;
            case 2:
                persent += 4;
                break;
            case 3:
                persent += 7;
                break;
            case 4:
                persent += 10;
                break;
        }


        // UiHotTimeEvent.ins must exist here; matching entries add on one by one, so two type-1
        // events stack.
        for(int n=0; n<UiHotTimeEvent.ins.hottimes.Count; n++)
        {
            if (UiHotTimeEvent.ins.hottimes[n].event_type == 1)
                persent += (int)UiHotTimeEvent.ins.hottimes[n].value;
        }

        return persent;
    }
    /// <summary>
    /// Float version used by GradeUp, with its own table rather than the additive one above: rating
    /// 2 at rank 3 gives 21, rating 3 at rank 4 gives 10. Combinations outside ratings 1 to 3 and
    /// ranks 1 to 4 keep the starting 1. Hot-time values are added without truncation.
    /// </summary>
    public static float GetRatingUpPersent_Float(int _heroId)
    {
        float persent = 1f;

        int rating = DataManager.ins.GetUnitRating(_heroId);
        int rank = DicHero.GetRank(_heroId);
        if( rating == 1 && rank == 1) { persent = 50f; }
        else if (rating == 2 && rank == 1) { persent = 10f; }
        else if (rating == 3 && rank == 1) { persent = 1f; }

        if (rating == 1 && rank == 2) { persent = 55f; }
        else if (rating == 2 && rank == 2) { persent = 14f; }
        else if (rating == 3 && rank == 2) { persent = 2f; }

        if (rating == 1 && rank == 3) { persent = 60f; }
        else if (rating == 2 && rank == 3) { persent = 21f; }
        else if (rating == 3 && rank == 3) { persent = 5f; }

        if (rating == 1 && rank == 4) { persent = 65f; }
        else if (rating == 2 && rank == 4) { persent = 29f; }
        else if (rating == 3 && rank == 4) { persent = 10f; }


        for (int n = 0; n < UiHotTimeEvent.ins.hottimes.Count; n++)
        {
            if (UiHotTimeEvent.ins.hottimes[n].event_type == 1)
                persent += UiHotTimeEvent.ins.hottimes[n].value;
        }

        return persent;
    }

    /// <summary>
    /// Example: id 12 gives "hero_12".
    /// </summary>
    public static string GetHeroPrefabName(int _id)
    {
        return "hero_" + _id;
    }

    public static eDamageSchool GetBaseDamageSchool(int _heroId, int _unitRating)
    {
        return DicHero.dicData[_heroId].dicInfoByRating[_unitRating].baseDamageSchool;
    }

    /// <summary>
    /// The range doubles a per-class step: class 1 gives 2, class 2 gives 4, class 3 gives 6,
    /// classes 4 to 6 give 8, and unknown classes fall back to 2.
    /// </summary>
    public static float GetAtkRange(int _heroId)
    {
        int class_ = DicHero.dicData[_heroId].unit_class;
        float range = 0f;
        switch (class_)
        {
            case 1:
                range = 1f;
                break;

            case 2:
                range = 2f;
                break;

            case 3:
                range = 3f;
                break;
            case 4:
                range = 4f;
                break;
            case 5:
                range = 4f;
                break;
            case 6:
                range = 4f;
                break;
            default:
                range = 1f;
                break;
        }

        return range * 2f;
    }

    /// <summary>
    /// Walks the skill orders in list order and returns the casting time of the first one with a
    /// non-zero id and a positive casting_time. When none qualifies it returns 0, which
    /// HasCastingSkill reads as no casting skill.
    /// </summary>
    public static float GetCastingTime(int _heroId, int _unitRating)
    {
        InfoSkillSet[] skillOrders = DicHero.dicData[_heroId].dicInfoByRating[_unitRating].skillOrders;
        for (int n = 0; n < skillOrders.Length; n++)
        {
            int soId = skillOrders[n].skill_order;
            if (skillOrders[n].skill_order != 0)
            {
                float castingTime = DicSkillOrder.dicData[soId].casting_time;
                if (castingTime > 0f) return castingTime;
            }
        }

        return 0f;
    }
    public static int GetHeroCount(int _heroID)
    {
        return DataManager.ins.GetHeroCount(_heroID);
    }
    public static int GetPosition(int _hearId)
    {
        return DicHero.dicData[_hearId].position;
    }

    public static float GetColdownExchange(int _heroId)
    {
		return 15f;
    }
    /// <summary>
    /// Copies needed for the next star are twice the current star, so star 3 needs 6; UpgradeStar
    /// takes the same count away from the hero count.
    /// </summary>
    public static int Cal_Start_ToUpgrade(int _heroId)
    {
      
        int star = DataManager.ins.GetHeroStar(_heroId);
        return star * 2;
    }

    public static BigInt CalLevelUpgradeCost(int heroId)
    {
        int level = DataManager.ins.GetHeroLevel(heroId);
        return CalLevelUpgradeCost(heroId, level);
    }

    /// <summary>
    /// Cost is 100 + 2 × level², cut by the relic percentage when that is positive. Example: level
    /// 10 gives 100 + 200 = 300; with heroLevelUpCostDown 20 the cut is 300 × 20 / 100 = 60,
    /// leaving 240.
    /// </summary>
    public static BigInt CalLevelUpgradeCost(int heroId, int _level)
    {
        BigInt level = new BigInt(_level);

        BigInt gold = 100 + level * level * 2;
        if (RelicManager.ins.heroLevelUpCostDown > 0)
        {
            gold -= gold * RelicManager.ins.heroLevelUpCostDown / 100;
        }

        return gold;
    }

    public static bool CanLevelUp(int _heroId)
    {
        BigInt gold = CalLevelUpgradeCost(_heroId);
        if (CanUpgrade(gold))
        {
            return true;
        }

        return false;
    }

   
    /// <summary>
    /// Spends gold and adds one level with no follow-up; callers run LevelUpAfterJob once after a
    /// batch, so recalculation and events aren't repeated for each level.
    /// </summary>
    public static bool LevelUpgrade_Pure(int _heroId)
    {
        if (CanLevelUp(_heroId))
        {
            BigInt gold = CalLevelUpgradeCost(_heroId);
            DataManager.ins.MinusGold(gold);
            DataManager.ins.PlusHeroLevel(_heroId, 1);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Follow-up runs in this order: onSomeHeroLevelUp with the level now stored, ability
    /// recalculation, LevelUpGoldCatchSystem for an equipped hero, then
    /// GameEvent.EventChangedHeroLevel.
    /// </summary>
    private static void LevelUpAfterJob(int _heroId)
    {
        int oldLevel = DataManager.ins.GetHeroLevel(_heroId);
        ins.onSomeHeroLevelUp(DataManager.ins.GetHeroLevel(_heroId));
        UnitManager.ins.ReCalculateAbility(_heroId);
        if (DataManager.ins.IsEquipHero(_heroId))
        {
           
            LevelUpGoldCatchSystem.ins.CatchHero(_heroId);
        }

        GameEvent.ins.EventChangedHeroLevel(_heroId, oldLevel);
    }
    /// <summary>
    /// Tries up to _count levels and stops at the first one the gold can't cover. LevelUpAfterJob
    /// runs even when no level was gained; the return value says whether at least one was.
    /// </summary>
    public static bool LevelUpgrade(int _heroId, int _count)
    {
        bool levelUp = false;

        for(int n=0; n< _count; n++)
        {
            if (false == LevelUpgrade_Pure(_heroId))
            {
                break;
            }
            else
            {
                levelUp = true;
            }
        }

        LevelUpAfterJob(_heroId);

        return levelUp;
    }
    public static bool LevelUpgrade(int _heroId)
    {
        if (LevelUpgrade_Pure(_heroId))
        {
            LevelUpAfterJob(_heroId);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Spends gold round-robin: each of the _count rounds tries every on-field hero once, in array
    /// order. Example: two heroes, count 3 and gold for four levels gives each hero two. heroList
    /// keeps each upgraded hero once, so its follow-up runs once.
    /// </summary>
    public static bool AllLevelUpgrade(int _count)
    {
        HeroUnit[] unitList = UnitManager.ins.GetPlayerHeroOnField();
        List<int> heroList = new List<int>();

        for (int y = 0; y < _count; y++)
        {
            foreach(HeroUnit hero in unitList)
            {
                if (hero == null)
                    continue;

                if (LevelUpgrade_Pure(hero.unitCode))
                {
                    if (heroList.Contains(hero.unitCode) == false)
                        heroList.Add(hero.unitCode);
                }
            }
        }

        for (int x = 0; x < heroList.Count; x++)
        {
            LevelUpAfterJob(heroList[x]);
        }

        return heroList.Count > 0;
    }

    /// <summary>
    /// Raises only the lowest-level hero on the field by one level; on a tie the strict &lt; keeps
    /// the earliest index. Returns false if the field is empty or the gold is short.
    /// </summary>
    public static bool AllLevelUpgrade2()
    {
        HeroUnit[] unitList = UnitManager.ins.GetPlayerHeroOnField();
        List<int> heroList = new List<int>();

        int minIdx = -1;
        int min = int.MaxValue;
        int level = 0;
        for(int n=0; n<unitList.Length; n++)
        {
            if(unitList[n] != null)
            {
                level = DataManager.ins.GetHeroLevel(unitList[n].unitCode);
                if (level < min)
                {
                    min = level;
                    minIdx = n;
                }
            }
        }
        // minIdx stays -1 when every slot is null, so nothing is spent.
        if(minIdx > -1)
        {
            HeroUnit hero = unitList[minIdx];

            if (LevelUpgrade_Pure(hero.unitCode))
            {
                if (heroList.Contains(hero.unitCode) == false)
                    heroList.Add(hero.unitCode);
            }
        }
        
        for (int x = 0; x < heroList.Count; x++)
        {
            LevelUpAfterJob(heroList[x]);
        }

        return heroList.Count > 0;
    }

    /// <summary>
    /// An upgrade is affordable when current gold is at least the cost, so an exact match counts.
    /// </summary>
    public static bool CanUpgrade(BigInt gold)
    {
        if (DataManager.ins.gold >= gold)
            return true;

        return false;
    }

    public static bool HasCastingSkill(int _heroID, int _unitRating)
    {
        float castingTime = GetCastingTime(_heroID, _unitRating);
        if (castingTime > 0f) return true;

        return false;
    }

    public static string HeroClassToName(int _heroId)
    {
        switch(DicHero.dicData[_heroId].unit_class)
        {
            case 1:
                return DicMsg.ToMsg(20085);
            case 2:
                return DicMsg.ToMsg(20086);
            case 4:
                return DicMsg.ToMsg(20087);
            case 3:
                return DicMsg.ToMsg(20088);
            case 5:
                return DicMsg.ToMsg(20089);
            case 6:
                return DicMsg.ToMsg(20090);
            default:
                return DicMsg.ToMsg(20085);
        }
    }

    /// <summary>
    /// Picks a random hero for the field from a rank pool chosen by rebirth count. Each tier's
    /// weights sum to 1000, and higher tiers unlock more pools: under 10 rebirths only the first,
    /// 10–19 two, 20–29 three, and 30 or more all four.
    /// </summary>
    public static int GetHeroRndForField()
    {
        int rebirthCount = RebirthScenarioManager.ins.GetScenarioRebirthCount();
        List<int> chanceList = new List<int>();
        //      Chance Order : Common, Rare, Hero, Unique
        if (rebirthCount < 10)
        {
            chanceList.Add(1000);
        }
        else if (rebirthCount < 20)
        {
            chanceList.Add(775);
            chanceList.Add(225);
        }
        else if (rebirthCount < 30)
        {
            chanceList.Add(735);
            chanceList.Add(225);
            chanceList.Add(40);
        }
        else
        {
            chanceList.Add(720);
            chanceList.Add(225);
            chanceList.Add(40);
            chanceList.Add(15);
        }

        // The index selects the pool, from 0 for rank c up to 3 for rank s, and any other value
        // falls back to rank c. An empty pool gives 0, which GiveHero ignores.
        int rnd = PUtil.GrabIndex(chanceList);
        List<int> heroPoolByRank = null;
        switch(rnd)
        {
            case 0: heroPoolByRank = DicHero.allHero_rank_c; break;
            case 1: heroPoolByRank = DicHero.allHero_rank_b; break;
            case 2: heroPoolByRank = DicHero.allHero_rank_a; break;
            case 3: heroPoolByRank = DicHero.allHero_rank_s; break;
            default: heroPoolByRank = DicHero.allHero_rank_c; break;
        }

        if (heroPoolByRank.Count == 0)
            return 0;


        return heroPoolByRank[UnityEngine.Random.Range(0, heroPoolByRank.Count)];
    }

    
    /// <summary>
    /// Weighted draw over allHerosForUserGive: the roll lies in [0, totalDropValue), and each
    /// hero's dropRate is subtracted until one exceeds what is left. Example: rates 30, 0, 70 and
    /// roll 45. 30 doesn't exceed 45, leaving 15; the zero is skipped; 70 exceeds 15, so the third
    /// hero wins. If the rates run out first, 0 is returned.
    /// </summary>
    public static int GetHeroByDropRate()
    {
        int rnd = UnityEngine.Random.Range(0, DicHero.totalDropValue);


        foreach (InfoHero hero in DicHero.allHerosForUserGive)
        {
            int dropRate = hero.dropRate;
            if (dropRate == 0)
                continue;

            if (dropRate > rnd)
                return hero.id;
            else
                rnd -= dropRate;
        }

        return 0;
    }

    /// <summary>
    /// Uniform pick among heroes of the given rank; with no such hero the pool is empty and
    /// indexing it throws.
    /// </summary>
    public static int GetHeroRandomByRank(int _rank)
    {
        List<int> pool = new List<int>();
        foreach(InfoHero hero in DicHero.allHerosForUserGive)
        {
            if(hero.rank == _rank)
            {
                pool.Add(hero.id);
            }
        }

        return pool[UnityEngine.Random.Range(0, pool.Count)];
    }

   

    /// <summary>
    /// 1000 per current star, so star 3 costs 3000.
    /// </summary>
    public static BigInt CalStartUpgradeCost(int _heroID)
    {
        int star = DataManager.ins.GetHeroStar(_heroID);

        return new BigInt("1000") * star;
    }

    public static PResult CanUpgradeStar(int _heroID)
    {
        PResult r = new PResult();

        // 보유한 영웅 수
        int hasCount = GetHeroCount(_heroID);

        // 필요 영웅 승급 수
        int requestCount = Cal_Start_ToUpgrade(_heroID);
        if(hasCount < requestCount)
        {
            r.SetFail(PResultCode.STAR_LACK);

            return r;
        }

        r.SetSuccess();

        return r;        
    }

    /// <summary>
    /// reqCount is read before the star rises, so the cost matches the old star; reading it after
    /// PlusHeroStar would charge for the next step. _onFinish receives the result on failure too.
    /// </summary>
    public static void UpgradeStar(int _heroID, Action<PResult> _onFinish)
    {
        PResult r = CanUpgradeStar(_heroID);
        if(r.isSuccess)
        {
            int reqCount = Cal_Start_ToUpgrade(_heroID);

            DataManager.ins.PlusHeroStar(_heroID, 1);
            DataManager.ins.PlusHeroCount(_heroID, -reqCount);
            UnitManager.ins.ReCalculateAbility(_heroID);
            GameEvent.ins.EventChangedHeroStarUp(_heroID, DataManager.ins.GetHeroStar(_heroID));
        }

        if (_onFinish != null)
            _onFinish(r);
    }

    public static BigInt Cal_Skillpoint_ToUpgrade(int _heroId)
    {
        int level = DataManager.ins.GetHeroSkillLevel(_heroId);

        return Cal_Skillpoint_ToUpgradeByLevel(level);
    }

    /// <summary>
    /// Points to leave a level are level × 2 + 18, so level 1 costs 20 and level 5 costs 28.
    /// </summary>
    private static BigInt Cal_Skillpoint_ToUpgradeByLevel(int _level)
    {
		return _level * 2 + 18;
    }


    public static PResult CanUpgradeSkill(int _heroID)
    {
        PResult r = new PResult();

        // 필요 스킬 포인트
        BigInt requestPoint = Cal_Skillpoint_ToUpgrade(_heroID);
        if(DataManager.ins.skillPoint < requestPoint)
        {
            r.SetFail(PResultCode.SKILL_POINT_LACK);
            return r;
        }

        r.SetSuccess();

        return r;
    }

    /// <summary>
    /// Clearing the cached percent makes the next GetSkillPersent recompute with the new level;
    /// without it the old value would stay.
    /// </summary>
    public static void UpgradeSkill(int _heroID, Action<PResult> _onFinish)
    {
        PResult r = CanUpgradeSkill(_heroID);
        if(r.isSuccess)
        {
            BigInt requestPoint = Cal_Skillpoint_ToUpgrade(_heroID);

            DataManager.ins.MinusSkillPoint(requestPoint);
            DataManager.ins.PlusHeroSkillLevel(_heroID, 1);

            ClearSkillPersent(_heroID);
        }

        if (_onFinish != null)
            _onFinish(r);
    }

    //영웅 판매
    public static PResult CanSellHero(int _heroID)
    {
        // Both checks run; for a hero that is both missing and placed, SetFail is called twice and
        // the placed-hero code comes last.
        PResult r = new PResult();

        r.SetSuccess();

        if(DataManager.ins.HasHero(_heroID) == false)
        {
            r.SetFail(PResultCode.SELL_FAIL_NOT_HAVE_HERO);
        }

        if(UnitManager.ins.GetPlayerHero(_heroID) != null)
        {
            r.SetFail(PResultCode.SELL_FAIL_PLACED_HERO);
        }

        return r;
    }

    /// <summary>
    /// The price shown in the prompt is this literal 100, separate from the 100 gold paid in
    /// SellHero_Ask_Result, so the two must change together.
    /// </summary>
    private static string MakeSellHeroAsk(int _heroId)
    {
        string heroName = DicMsg.ToMsg(_heroId);
        BigInt catalog = new BigInt("100");

        string fmt = string.Format(DicMsg.ToMsg(20024), heroName, catalog);
        return fmt;
    }

    /// <summary>
    /// Held between SellHero and the answer callback; a second SellHero before the answer replaces
    /// both, so the answer applies to the later hero.
    /// </summary>
    private static int mSellHeroId = 0;
    private static Action<PResult> mOnFinish_sellHero = null;
    /// <summary>
    /// Opens a yes/no dialog and returns at once; the sale itself happens in SellHero_Ask_Result.
    /// </summary>
    public static void SellHero(int _heroID, Action<PResult> _onFinish)
    {
        mSellHeroId = _heroID;
        mOnFinish_sellHero = _onFinish;

        string fmt = MakeSellHeroAsk(mSellHeroId);

        UiAsk.ins.SetInfo_YesNo(fmt);
        UiAsk.ins.BringIn(SellHero_Ask_Result);
    }

    /// <summary>
    /// CanSellHero is checked again at answer time, since the hero may have been placed or removed
    /// while the dialog was open. A No answer reports CANCEL.
    /// </summary>
    public static void SellHero_Ask_Result(eAskResult _r)
    {
        if(_r == eAskResult.YES)
        {
            PResult r = CanSellHero(mSellHeroId);
            if (r.isSuccess)
            {                
                IxvedexGold.GiveGold(100, true);
                DataManager.ins.RemoveHero(mSellHeroId);
            }

            if(mOnFinish_sellHero != null)
            {
                mOnFinish_sellHero(r);
            }
        }
        else
        {
            PResult r = new PResult();
            r.SetFail(PResultCode.CANCEL);

            if (mOnFinish_sellHero != null)
            {
                mOnFinish_sellHero(r);
            }
        }
    }



    /// <summary>
    /// Gives copies only when the hero isn't owned, so repeating a tutorial step doesn't stack
    /// them.
    /// </summary>
    public void GiveHeroByTutorial(int _heroId, int _count)
    {
        if(DataManager.ins.HasHero(_heroId) == false)
        {
            DataManager.ins.PlusHero(_heroId, _count);
        }
    }
    /// <summary>
    /// A new hero is equipped into the first empty slot in DataManager only; unlike
    /// PlaceHero_Field, no unit is spawned.
    /// </summary>
    public static void GiveHeroForRebirth(int _heroId, int _count)
    {
        if (_count == 0)
            return;

        if (DataManager.ins.HasHero(_heroId))
        {
            DataManager.ins.PlusHero(_heroId, _count);
        }
        else
        {
            DataManager.ins.PlusHero(_heroId, _count);

            if (DataManager.ins.HasEmptySlot())
            {
                int emptyIdx = DataManager.ins.GetEmptySlot();
                if (emptyIdx != -1)
                {
                    DataManager.ins.EquipHero_Field(_heroId, emptyIdx);
                }
            }
        }    
    }
    /// <summary>
    /// Id 0 is ignored, which covers the random pickers' empty results. The rating is overwritten
    /// even for an owned hero. In TimeAttack a new hero is placed on the field with a live unit; in
    /// Dungeon it is only equipped in data. onGetHero fires on every grant, onNewHero only for a
    /// first copy.
    /// </summary>
    public void GiveHero(int _heroID, int _count, int _rating)
    {
        if (_heroID == 0 )
            return;

        if (GameInfo.gameMode == GameMode.TimeAttack)
        {
            UiPosition.FocusTo(EUiPosition.HERO_PIECE);
        }

        if (DataManager.ins.HasHero(_heroID))
        {
            DataManager.ins.PlusHero(_heroID, _count);
            DataManager.ins.SetHeroRating(_heroID, _rating);
            if (GameInfo.gameMode == GameMode.TimeAttack && CanUpgradeStar(_heroID).isSuccess)
            {
                UiBtnPiece.ins.ShowNewMark();
                NoticeGuide.ins.AddCanUpgradeStarHero(_heroID);
            }

            onGetHero(_heroID);
        }
        else
        {
            DataManager.ins.PlusHero(_heroID, _count);
            DataManager.ins.SetHeroRating(_heroID, _rating);

            if (GameInfo.gameMode == GameMode.TimeAttack)
            {
                if (DataManager.ins.HasEmptySlot())
                {
                    int emptyIdx = DataManager.ins.GetEmptySlot();
                    if (emptyIdx != -1)
                    {
                        PlaceHero_Field(_heroID, emptyIdx);
                    }
                }

                UiBtnPiece.ins.ShowNewMark();
                UiHeroPieces.ins.NewMark(_heroID, true);
            }
            else if(GameInfo.gameMode == GameMode.Dungeon)
            {
                if (DataManager.ins.HasEmptySlot())
                {
                    int emptyIdx = DataManager.ins.GetEmptySlot();
                    if (emptyIdx != -1)
                    {
                        DataManager.ins.EquipHero_Field(_heroID, emptyIdx);
                    }
                }
            }

            onGetHero(_heroID);
            onNewHero(_heroID);
        }
    }

    /// <summary>
    /// Defaults the rating to 1.
    /// </summary>
    public void GiveHero(int _heroID, int _count)
    {
        GiveHero(_heroID, _count, 1);
    }

    public static bool IsMaxRating(int _heroID)
    {
        if (GetRating(_heroID) == 4)
            return true;

        return false;
    }

    public static int GetRating(int _heroID)
    {
        return DataManager.ins.GetUnitRating(_heroID);
    }

    public static bool IsMaxGrade(int _heroID)
    {
        return GetRating(_heroID) == 4;
    }

    /// <summary>
    /// Every rating costs 300 stones.
    /// </summary>
    public static int CalGradeUpStone(int _heroID)
    {
        int rating = GetRating(_heroID);
        switch (rating)
        {
            case 1: return 300;
            case 2: return 300;
            case 3: return 300;
            case 4: return 300;
        }

        return 300;
    }

    /// <summary>
    /// Returns the first opened hero that passes CanGradeUp, or 0 if none does.
    /// </summary>
    public static int FindCanGradeUpHero()
    {
        List<int> havingHeroList = DataManager.ins.GetAllOpenedHeros();
        foreach(int heroId in havingHeroList)
        {
            if(CanGradeUp(heroId, false).isSuccess)
            {
                return heroId;
            }
        }

        return 0;
    }

    /// <summary>
    /// Max rating 4 is checked before stones, so a maxed hero reports full grade even when stones
    /// are short.
    /// </summary>
    public static PResult CanGradeUp(int _heroID, bool checkGold= true)
    {
        PResult r = new PResult();

        int i1 = GetRating(_heroID);
        if (i1 == 4)
        {
            r.SetFail(PResultCode.HERO_GRADE_UP_FAIL_FULL_GRADE);
            return r;
        }

        // 필요 승급석
        int reqStone = CalGradeUpStone(_heroID);

        if (DataManager.ins.gradeStone < reqStone)
        {
            r.SetFail(PResultCode.GRADE_UP_STONE_LACK);
            return r;
        }

        r.SetSuccess();

        return r;
    }

    /// <summary>
    /// Stones are spent before the roll, so a failed roll still costs them. When Get_Updrade_Bonus
    /// reads false, the chance is forced to 100 and the flag is set. The percent is scaled by 10
    /// for IsChance1000, so 21 becomes 210 and a forced 100 becomes 1000.
    /// </summary>
    public static PResult GradeUp(int _heroID)
    {
        PResult r = CanGradeUp(_heroID);
        if(r.isSuccess)
        {
            // 등업
            int reqStone = CalGradeUpStone(_heroID);
            DataManager.ins.MinusGradeStone(reqStone);
            //  등업 확률 얻기
            float persent = GetRatingUpPersent_Float(_heroID);
            if( DataManager.ins.Get_Updrade_Bonus() == false )
            {
                persent = 100f;
                DataManager.ins.Set_Upgrade_Bonus();
            }

            if (PUtil.IsChance1000((int)(persent * 10)))
            {
                HeroGradeUp(_heroID);
            }
            else
            {
                //등업실패
                r.SetFail(PResultCode.HEOR_GRADE_UP_FAIL_BY_PERSENT, DicMsg.ToMsg(20176));
            }
        }

        return r;
    }

    /// <summary>
    /// Clears the skill cache because the cached percents were built from the old rating's skill
    /// values. Ability and aura are recalculated only when the hero has a unit on the field.
    /// </summary>
    public static void HeroGradeUp(int _heroID)
    {
        int nextRating = DataManager.ins.GetUnitRating(_heroID);
        nextRating = CalNextRating(nextRating);

        DataManager.ins.SetHeroRating(_heroID, nextRating);
        ClearSkillPersent(_heroID);

        PlayerUnit pu = UnitManager.ins.GetPlayerHero(_heroID);
        if (pu != null)
        {
            UnitManager.ins.ReCalculateAbility(_heroID, nextRating);
            pu.UpdateAura();
        }
    }

    /// <summary>
    /// Example: 3 gives 4, and 4 stays 4.
    /// </summary>
    public static int CalNextRating(int _rating)
    {
        _rating++;
        if (_rating > 4)
            _rating = 4;

        return _rating;
    }

    /// <summary>
    /// Position and slot are read before the old unit enters KILL_RESOURCE, and the new unit takes
    /// that slot and position. READY_FOR_STAGE_START is entered before HERO_THINK, as in
    /// PlaceHero_Field.
    /// </summary>
    public bool ChangeHero(PlayerUnit _unitOnField, int _newHeroId)
    {
        if (_unitOnField == null) return false;

        Vector3 fieldPos = _unitOnField.tn.position;
        int fieldSlot = UnitManager.ins.GetSlot_Field(_unitOnField);
        _unitOnField.mainFSM.In(EState.KILL_RESOURCE);

        DataManager.ins.EquipHero_Field(_newHeroId, fieldSlot);
        PlayerUnit newUnit = UnitManager.ins.PlacePlayerHero(_newHeroId, fieldSlot);
		newUnit.transform.position = fieldPos;
        GameManager.ins.SetHeroEvent(_newHeroId);
        UiHeroState.ins.SetFieldHero(newUnit, fieldSlot);
        newUnit.mainFSM.In(EState.READY_FOR_STAGE_START);
        newUnit.mainFSM.In(EState.HERO_THINK);

        return true;
    }
	/// <summary>
	/// Keeps _a's x and takes y and z from _b.
	/// </summary>
	private static Vector3 AdjustFieldPosition(Vector3 _a , Vector3 _b )
	{
		_a.y = _b.y;
		_a.z = _b.z;
		return _a;
		
	}


    public static void PlaceHero_Field(int _heroId, int _emptySlot)
    {
        DataManager.ins.EquipHero_Field(_heroId, _emptySlot);
        PlayerUnit newUnit = UnitManager.ins.PlacePlayerHero(_heroId, _emptySlot);

        UiHeroState.ins.SetFieldHero(newUnit, _emptySlot);
        GameManager.ins.SetHeroEvent(_heroId);

        newUnit.mainFSM.In(EState.READY_FOR_STAGE_START);
        newUnit.mainFSM.In(EState.HERO_THINK);
    }

    /// <summary>
    /// Returns null if hero_face_&lt;id&gt; isn't under Resources/Prefabs/HeroFace.
    /// </summary>
    public static GameObject GetSingleBattleUiFace(int _id, Transform _tn)
    {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/HeroFace/hero_face_" + _id);
        if (prefab == null) return null;

        return Instantiate(prefab, _tn);
    }


    //world에서 스킬의 퍼센트 계산때문에 기존에 계산되었던 결과를 초기화 시키기 위해 사용
    private static Dictionary<int, Dictionary<int, float>> mHeroSkill1Persent = new Dictionary<int, Dictionary<int, float>>();
    public static void ClearSkillPersent(int _heroId)
    {
        if (mHeroSkill1Persent.ContainsKey(_heroId))
            mHeroSkill1Persent.Remove(_heroId);
    }

    public static void ClearSkillPersentAll()
    {
        mHeroSkill1Persent = new Dictionary<int, Dictionary<int, float>>();
    }


    /// <summary>
    /// Enemy units get the raw skill_value except in PvP, where PvpData computes it; player units
    /// go through the cached, level-scaled value.
    /// </summary>
    public static float GetSkillPersent(EUnitSide _unitSide, int _heroId, InfoSkillSet _skillSet)
    {
        int basePercent = _skillSet.skill_value;

        if(_unitSide == EUnitSide.Enemy)
        {
            if (GameInfo.gameMode == GameMode.PvP)
                return PvpData.GetSkillPersent(basePercent, _skillSet.slot, _heroId);
            else
                return basePercent;
        }
        else if(_unitSide == EUnitSide.Player)
        {
            return GetSkillPersent(basePercent, _skillSet.slot, _heroId);
        }

        return basePercent;
    }


    /// <summary>
    /// Truncates toward zero at two decimals: 12.3456 becomes (int)1234.56 = 1234, then 12.34.
    /// </summary>
    public static float CalNextPlusSkillPersent_Round2(int _heroId)
    {
        int rating = DataManager.ins.GetUnitRating(_heroId);
        InfoSkillSet[] skillList = DicHero.GetInfo(_heroId).dicInfoByRating[rating].skillOrders;

        float skillPointUp = DicHero.GetSkillPointUp(_heroId);
        float basePersent = GetSkillPersent(EUnitSide.Player, _heroId, skillList[0]);
        float curPersent = basePersent * skillPointUp;

        curPersent = (int)(curPersent * 100f);
        curPersent *= 0.01f;

        return curPersent;
    }

    /// <summary>
    /// Compounds skill_point_up percent once for each level above 1. Example: base 20,
    /// skill_point_up 10 and level 3 give 20 → 22 → 24.2; level 1 or lower returns the base.
    /// </summary>
    public static float Calculate_SkillPersent(float _base , int _level , int _slot , int _heroId)
    {
        float  skillPointUp = DicHero.dicData[_heroId].skill_point_up * 0.01f;
        float basePersent = _base;
        
        for (int n = 1; n < _level; n++)
        {
            basePersent += (basePersent * skillPointUp);
        }

        return basePersent;
    }


    /// <summary>
    /// Computes lazily per hero and slot, reading the skill level at first use; the value is reused
    /// until ClearSkillPersent or ClearSkillPersentAll runs. Any exception returns 1 without
    /// caching that slot, so the next call retries.
    /// </summary>
    public static float GetSkillPersent(int _base, int _slot, int _heroId)
    {
        try
        {
            if (mHeroSkill1Persent.ContainsKey(_heroId) == false)
            {
                mHeroSkill1Persent.Add(_heroId, new Dictionary<int, float>());
            }


            if (mHeroSkill1Persent[_heroId].ContainsKey(_slot) == false)
            {
                int level = DataManager.ins.GetHeroSkillLevel(_heroId);

                float basePersent = Calculate_SkillPersent(_base, level, _slot, _heroId);                
                mHeroSkill1Persent[_heroId].Add(_slot, basePersent);
            }
        }
        catch(Exception)
        {
            return 1f;
        }

        return mHeroSkill1Persent[_heroId][_slot];
    }


    /// <summary>
    /// Sums the costs of every level already passed: level 4 gives 20 + 22 + 24 = 66, and level 1
    /// or lower gives 0.
    /// </summary>
    public static BigInt CalResetSkillPoint(int _heroId)
    {
        int level = DataManager.ins.GetHeroSkillLevel(_heroId);
        BigInt point = 0;
        if(level > 1)
        {
            for(int n=1; n<level; n++)
            {
                point += Cal_Skillpoint_ToUpgradeByLevel(n);
            }
        }

        return point;
    }

}

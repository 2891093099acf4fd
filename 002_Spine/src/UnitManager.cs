/*
 * Creates, tracks and queries the hero units on the battlefield. Player heroes sit in a fixed
 * five-slot array indexed by slot, and enemies sit in a list in placement order. Each placement
 * loads the hero prefab through ResourcesManager, instantiates it under this transform, adds a
 * PlayerUnit or EnemyUnit component, calls Init and then sends HERO_RESET to the unit's main FSM.
 * Init must run before any placement that uses the waiting position, and Play hands both sides to
 * HeroPlayManager. The remaining methods broadcast FSM states to the units or filter them by side,
 * liveness, targetability, range and x position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UnitManager : MonoBehaviour
{
    /// <summary>
    /// Shared instance, assigned in Awake. IsAllPlayer_IdleOrDead also reads the player array
    /// through it rather than through this.
    /// </summary>
    public static UnitManager ins { get; private set; }
    //////////////////////////////////////////
    public Transform tnWaitingHeros;

    /// <summary>
    /// Spawn point for units placed by MakeEnemyHeroUnit and PlacePlayerUnit. It is filled by
    /// InitPosition, so it stays at Vector3.zero until Init has run.
    /// </summary>
    Vector3 mWaitingPosition;
    /// <summary>
    /// Player units indexed by slot, with exactly five slots. An empty slot is null, and the loops
    /// below skip nulls in this array.
    /// </summary>
    HeroUnit[] mPlayerUnitOnField   = new HeroUnit[5];
    /// <summary>
    /// Enemy units in the order they were placed. Kill_Enemy replaces it with a new empty list
    /// rather than clearing it.
    /// </summary>
    List<HeroUnit> mEnemyUnitOnField= new List<HeroUnit>();
    /// <summary>
    /// Starts as an empty delegate, so it can be invoked with no subscribers and no null check.
    /// </summary>
    public System.Action onChangedHero_forWaiting = () => { };
    void Awake()
    {
        ins = this;
    }
    void OnDestroy()
    {
        // Clears the shared reference only if it still points at this object, so destroying an
        // older instance does not wipe a newer one assigned in its own Awake.
        if(ins == this)
            ins = null;
    }

    public void Init()
    {
        // Must run before placing units at the waiting position; until then those units spawn at
        // the origin.
        InitPosition();
    }
    public HeroUnit[] GetPlayerSlotOnField()
    {
        return mPlayerUnitOnField;
    }
    /// <summary>
    /// Returns null for an empty slot, and also for a unit that is not a PlayerUnit because of the
    /// as cast. An index outside 0 to 4 throws.
    /// </summary>
    public PlayerUnit GetUnitFieldSLot(int _slot)
    {
        if (mPlayerUnitOnField[_slot] == null)
            return null;
        return mPlayerUnitOnField[_slot] as PlayerUnit;
    }
    /// <summary>
    /// Matches by unitCode, not by reference, so it returns the first slot holding a hero with the
    /// same code. A miss also returns 0, so callers get 0 both for slot 0 and for no match. A null
    /// _unit throws.
    /// </summary>
    public int GetSlot_Field(HeroUnit _unit)
    {
        for (int i = 0; i < mPlayerUnitOnField.Length; ++i)
        {
            if (mPlayerUnitOnField[i] == null)
                continue;
            
            if (mPlayerUnitOnField[i].unitCode == _unit.unitCode)
                return i;
        }

        return 0;
    }
    /// <summary>
    /// 리소스 리턴 (주로 이펙트 기색이 필요)
    /// </summary>
    /// <param name="_heroId"></param>
    /// <returns></returns>
    public GameObject GetResourceHero(int _heroId)
    {
        // The dictionary indexer throws if _heroId has no entry. The prefab asset is returned as
        // loaded and is not instantiated.
        InfoHero iH = DicHero.dicData[_heroId];
        GameObject resObj = ResourcesManager.ins.LoadFromMainAsset_Character
            (IxvedexHero.GetHeroPrefabName(iH.id));
        return resObj;
    }

    /// <summary>
    /// Builds one player hero and stores it in the given slot. Any unit already in that slot is
    /// only replaced in the array; its GameObject is not touched here.
    /// </summary>
    public PlayerUnit PlacePlayerHero(int _heroId, int _slotIndex)
    {
        InfoHero iH = DicHero.dicData[_heroId];
        GameObject resObj = ResourcesManager.ins.LoadFromMainAsset_Character
            (IxvedexHero.GetHeroPrefabName(iH.id));

        // Instantiated as a child of this manager, so the units move with it in the hierarchy.
        GameObject objChild     = Instantiate(resObj, this.transform);
        
        HeroUnit hUnit          = objChild.AddComponent<PlayerUnit>();
        // The slot is filled before Init, so the unit is already in the array while Init and the
        // lookups after it run.
        mPlayerUnitOnField[_slotIndex]       = hUnit;


        // The rating is assigned before Init, the same order that PlacePlayerUnit uses.
        hUnit.unitRating        = DataManager.ins.GetUnitRating(iH.id);
        hUnit.Init(iH.id, iH.unit_class, EUnitSide.Player);

        // Single-battle targets are set here only in NormalGame mode, while PlacePlayerUnit sets
        // them in every mode.
        if(GameInfo.gameMode == GameMode.NormalGame)
            SetSingleBattleTarget(hUnit);

        // The start position comes from HeroPlayManager for this unit, unlike PlacePlayerUnit,
        // which uses the waiting position.
        Vector3 position        = HeroPlayManager.ins.GetPositionByLine(hUnit);
        hUnit.SetPosition(position);

        // 상태 초기화
        hUnit.mainFSM.In(EState.HERO_RESET);

        // 현재 잡은 영웅 보관하기(레벨업시 골드를 얻기위해서)
        if ( LevelUpGoldCatchSystem.ins != null ) {
            // Records the hero only when that system exists in the scene.
            LevelUpGoldCatchSystem.ins.CatchHero(_heroId);
        }

        // Applies the current auto-skill setting at spawn, in the same way as the on branch of
        // AutoSkill_ValueChanged.
        if (DataManager.ins.isAutoSkillOn)
            (hUnit as PlayerUnit).fsmAuto.In(EState.HERO_SKILL_AUTO_PLAY);

        return hUnit as PlayerUnit;
    }

    /// <summary>
    /// Spawns the PvP opponent's heroes from PvpData at the waiting position and skips zero ids.
    /// Their ratings are set inside MakeEnemyHeroUnit because that method checks for PvP mode.
    /// </summary>
    public void PlaceEnemyUnit_Pvp()
    {
        HeroUnit hUnit = null;
        List<int> list = PvpData.enemyEquipHeros;

		for (int i = 0; i < list.Count; i++)
        {
            int heroId = list[i];
            if (heroId == 0)
                continue;
            
            // hUnit is reused for each spawn; after the loop it holds only the last unit placed.
            hUnit           = MakeEnemyHeroUnit(heroId, mWaitingPosition);
            mEnemyUnitOnField.Add(hUnit);
            hUnit.mainFSM.In(EState.HERO_RESET);
        }   
    }
    /// <summary>
    /// Places the dungeon's regular enemies and skips zero ids, then places the boss after the loop
    /// with no zero check. The boss is therefore always the last entry added to mEnemyUnitOnField.
    /// </summary>
    public void PlaceEnemyUnit_Dungeon(InfoDungeon _dungeonInfo)
    {
        HeroUnit hUnit1 = null;
        for (int i = 0; i < _dungeonInfo.enemys.Length; i++)
        {
            int heroId      = _dungeonInfo.enemys[i];
            if (heroId == 0)
                continue;
            
            hUnit1           = MakeEnemyHeroUnit(heroId, mWaitingPosition);
            mEnemyUnitOnField.Add(hUnit1);
            hUnit1.mainFSM.In(EState.HERO_RESET);
        }

        hUnit1          = MakeEnemyHeroUnit(_dungeonInfo.boss, mWaitingPosition);
        mEnemyUnitOnField.Add(hUnit1);

        (hUnit1 as EnemyUnit).SetBoss(true, null);
        
        hUnit1.mainFSM.In(EState.HERO_RESET);
    }
    /// <summary>
    /// The array index becomes the slot. For example, {0, 12, 0, 7} places hero 12 in slot 1 and
    /// hero 7 in slot 3, and leaves slots 0, 2 and 4 as they were.
    /// </summary>
    public void PlacePlayerUnit_Dungeon(int[] _heros)
    {
		for (int i = 0; i < _heros.Length; ++i)
        {
            if(_heros[i] == 0)
                continue;
            
            int heroId              = _heros[i];
            int sortNumber          = i;
            PlacePlayerHero(heroId, sortNumber);
        }
    }
    /// <summary>
    /// Places the saved loadout from DataManager.equipHero1, with the array index used as the slot,
    /// so any nonzero entry beyond index 4 throws. This path skips the HeroPlayManager position,
    /// the gold-catch record and the auto-skill setting that PlacePlayerHero applies.
    /// </summary>
    public void PlacePlayerUnit()
    {
        int[] heros = DataManager.ins.equipHero1;
        for (int i = 0; i < heros.Length; i++)
        {
            if (heros[i] == 0)
                continue;

            InfoHero iH = DicHero.dicData[heros[i]];
            GameObject resObj = ResourcesManager.ins.LoadFromMainAsset_Character
                (IxvedexHero.GetHeroPrefabName(iH.id));

            GameObject objChild = Instantiate(resObj, this.transform);

            HeroUnit hUnit = objChild.AddComponent<PlayerUnit>();
            hUnit.unitRating = DataManager.ins.GetUnitRating(iH.id);
            // The position is set before Init, at the cached waiting point.
            objChild.transform.position = mWaitingPosition;
            mPlayerUnitOnField[i] = hUnit;

            hUnit.Init(iH.id, iH.unit_class, EUnitSide.Player);

            // Runs in every game mode, unlike the mode check in PlacePlayerHero.
            SetSingleBattleTarget(hUnit);

            // 상태 초기화
            hUnit.mainFSM.In(EState.HERO_RESET);
        }
    }
    /// <summary>
    /// 개인전 때 적 대상을 찾아주는 것
    /// </summary>
    public void ResetSingleBattleTarget_Player()
    {
        // Recomputes single-battle targets for each occupied slot, for example after the player
        // roster changes.
        foreach (var v in mPlayerUnitOnField)
        {
            if(v != null)
                SetSingleBattleTarget(v);    
        }
    }
    /// <summary>
    /// Enemies are added in this order: the tutorial boss from AddTutorialBoss if it applies, then
    /// the stage enemies with zero ids skipped, then the stage boss if there is one. The stage data
    /// is looked up by stageInfoIndex, while the boss checks use stage.
    /// </summary>
    public void PlaceEnemyUnit()
    {
        InfoStage iS = null;

        iS = DicStage.dicData[DataManager.ins.stageInfoIndex];

        int[] arrE = iS.enemys;

        // Called before the loop, so the tutorial boss comes first in the enemy list.
        AddTutorialBoss();
        for (int i = 0; i < arrE.Length; i++)
        {
            int heroId = arrE[i];
            if (heroId != 0)
            {
                HeroUnit hUnit = null;
                {
                    hUnit = MakeEnemyHeroUnit(heroId, mWaitingPosition);
                }
                mEnemyUnitOnField.Add(hUnit);

                hUnit.mainFSM.In(EState.HERO_RESET);
            }
        }

        // 보스가 있다면 배치하기
        if (IxvedexStage.IsBossStage(DataManager.ins.stage))
        {
            // A boss id of 0 means no boss is placed, even on a boss stage.
            int bossId = BossManager.GetBossIndex(DataManager.ins.stage);
            if (bossId != 0)
            {
                // The boss table gives both the hero id to spawn and the gold passed to SetBoss.
                InfoBoss iBoss = DicBoss.dicData[bossId];

                HeroUnit hUnit = MakeEnemyHeroUnit(iBoss.bossId, mWaitingPosition);
                mEnemyUnitOnField.Add(hUnit);

                // Stage bosses get single-battle targets, while the ordinary stage enemies above
                // do not.
                SetSingleBattleTarget(hUnit);

                (hUnit as EnemyUnit).SetBoss(true, iBoss.dropGold);

                hUnit.mainFSM.In(EState.HERO_RESET);
            }
        }
    }

    /// <summary>
    /// Checks stages 2 to 5 in turn, so at most one branch runs per call. Stages 2, 3 and 4 each
    /// spawn hero 73 as a boss while their tutorial reward flag is unset. Stage 5 spawns nothing
    /// and opens a prompt instead.
    /// </summary>
    private void AddTutorialBoss()
    {
        // 튜토리얼 시 보스 배치하기
        if(DataManager.ins.stage == 2 && !DataManager.ins.IsRewardedTutorialHero(43))
        {
            // The same id is used for both the data lookup and the spawned unit, so the dropGold
            // passed to SetBoss belongs to that hero's entry.
            InfoHero infoBoss = DicHero.dicData[73];
            HeroUnit hUnit1   = MakeEnemyHeroUnit(73, mWaitingPosition);

            mEnemyUnitOnField.Add(hUnit1);

            SetSingleBattleTarget(hUnit1);

            (hUnit1 as EnemyUnit).SetBoss(true, infoBoss.dropGold);

            hUnit1.mainFSM.In(EState.HERO_RESET);     
        }
        else if(DataManager.ins.stage == 3 && !DataManager.ins.IsRewardedTutorialHero(1))
        {
            InfoHero infoBoss = DicHero.dicData[73];
            HeroUnit hUnit1   = MakeEnemyHeroUnit(73, mWaitingPosition);

            mEnemyUnitOnField.Add(hUnit1);

            SetSingleBattleTarget(hUnit1);

            (hUnit1 as EnemyUnit).SetBoss(true, infoBoss.dropGold);

            hUnit1.mainFSM.In(EState.HERO_RESET);     
        }
        else if(DataManager.ins.stage == 4 && !DataManager.ins.IsRewardedTutorialHero(14))
        {
            InfoHero infoBoss = DicHero.dicData[73];
            HeroUnit hUnit1   = MakeEnemyHeroUnit(73, mWaitingPosition);

            mEnemyUnitOnField.Add(hUnit1);

            SetSingleBattleTarget(hUnit1);

            (hUnit1 as EnemyUnit).SetBoss(true, infoBoss.dropGold);

            hUnit1.mainFSM.In(EState.HERO_RESET);     
        }
        else if(DataManager.ins.stage == 5 &&
                !DataManager.ins.isRewardedTutorialGradeStone() && 
                !GameTutorial.ins.IsComplete(4))
        {
            // No unit is created on this branch. The reward flag is set only inside the callback,
            // so this prompt can appear on every call to PlaceEnemyUnit until the callback has run
            // or GameTutorial.ins.IsComplete(4) returns true.
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20540));
            UiAsk.ins.BringIn(result =>
            {
                // The callback does not read result, so every answer leads to the same grant of
                // 300 stones and the item popup.
                DataManager.ins.SetRewardedTutorialGradeStone();
                DataManager.ins.PlusGradeStone(300);
                UiItemsGet.ins.In_BringIn(Data_Item.Make(ItemType.GradeUpStone, 0, 300));
            });
        }
    }

    /// <summary>
    /// Shared enemy factory. The unit is placed at _startPosition before Init, and it gets a rating
    /// from PvpData only in PvP mode; in other modes the component keeps whatever default rating it
    /// has.
    /// </summary>
    HeroUnit MakeEnemyHeroUnit(int _id, Vector3 _startPosition)
    {
        InfoHero iH      = DicHero.dicData[_id];
        GameObject resObj = ResourcesManager.ins.LoadFromMainAsset_Character
            (IxvedexHero.GetHeroPrefabName(iH.id));
        GameObject objChild = Instantiate(resObj, this.transform);

        // EnemyUnit is added here, which the SetBoss casts in the placement methods rely on.
        HeroUnit hUnit   = objChild.AddComponent<EnemyUnit>();
        objChild.transform.position = _startPosition;
        if (GameInfo.gameMode == GameMode.PvP)
            hUnit.unitRating = PvpData.GetEnemyHeroRating(iH.id);
        
        hUnit.Init(iH.id, iH.unit_class, EUnitSide.Enemy);
        return hUnit;
    }

    /// <summary>
    /// Caches the world position of the child named WaitingPosition and then destroys that marker.
    /// If the child is absent, Find returns null and reading tn.position throws.
    /// </summary>
    void InitPosition()
    {
        Transform tn    = this.transform.Find("WaitingPosition");
        mWaitingPosition = tn.position;
        Destroy(tn.gameObject);
    }

    /// <summary>
    /// Resets cooldowns on both sides. The enemy loop has no null check, because entries come only
    /// from MakeEnemyHeroUnit.
    /// </summary>
    public void ResetCooldown()
    {
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if(mPlayerUnitOnField[i] == null)
                continue;

            mPlayerUnitOnField[i].ResetCooldown();
        }
        for (int i = 0; i < mEnemyUnitOnField.Count; i++)
        {
            mEnemyUnitOnField[i].ResetCooldown();
        }
    }
    /// <summary>
    /// Only living player units receive READY_FOR_STAGE_START, while the enemy pass sends it to
    /// every non-null enemy whatever its state.
    /// </summary>
    public void ReadyForStageStart_Player()
    {
        foreach (var v in mPlayerUnitOnField)
        {
            if(v == null)
                continue;
            if(v.isLive1)
                v.mainFSM.In(EState.READY_FOR_STAGE_START);
        }
    }
    public void ReadyForStageStart_Enemy()
    {
        foreach (var v in mEnemyUnitOnField)
        {
            if(v == null)
                continue;

            v.mainFSM.In(EState.READY_FOR_STAGE_START);
        }
    }
    /// <summary>
    /// Players are readied before enemies.
    /// </summary>
    public void ReadyForStageStart()
    {
        ReadyForStageStart_Player();
        ReadyForStageStart_Enemy();
    }

   
    public void Play()
    {

        // The player array is copied into a new list, null slots included, while the enemy list is
        // passed as the same object this manager keeps.
        HeroPlayManager.ins.PushPlayer(new List<HeroUnit>(mPlayerUnitOnField));
        HeroPlayManager.ins.PushEnemy(mEnemyUnitOnField);
        HeroPlayManager.ins.Start_HeroPlay();
    }
    /// <summary>
    /// Sends KILL_RESOURCE to each enemy and then swaps in a new empty list. Lists obtained earlier
    /// from GetEnemyUnits still hold the old units.
    /// </summary>
    public void Kill_Enemy()
    {
        for (int i = 0; i < mEnemyUnitOnField.Count; i++)
        {
            if(mEnemyUnitOnField[i] == null)
                continue;

            mEnemyUnitOnField[i].mainFSM.In(EState.KILL_RESOURCE);
        }
        mEnemyUnitOnField = new List<HeroUnit>();
    }

    /// <summary>
    /// 모든 스킬 이펙트 없애기
    /// </summary>
    public void KillAttachedSkillAll()
    {
        // Clears skill effects on player units only; KillAttachedSkillAll_Pvp adds the enemies.
        foreach (var v in mPlayerUnitOnField)
        {
            if(v != null)
                v.KillAllAttachedSkill();
        }
    }
    public void KillAttachedSkillAll_Pvp()
    {
        KillAttachedSkillAll();
        foreach (var v in mEnemyUnitOnField)
        {
            if(v != null)
                v.KillAllAttachedSkill();
        }
    }
    /// <summary>
    /// Resets the occupied player slots and then recomputes single-battle targets. The dungeon
    /// variant below only resets.
    /// </summary>
    public void ResetUnits_NormalGame()
    {
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if(mPlayerUnitOnField[i] == null)
                continue;

            mPlayerUnitOnField[i].mainFSM.In(EState.HERO_RESET);
        }

        // 개인전(싱글 배틀) 대상 정해주기
        ResetSingleBattleTarget_Player();
    }
    public void ResetUnits_Dungeon()
    {
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if(mPlayerUnitOnField[i] == null)
                continue;

            mPlayerUnitOnField[i].mainFSM.In(EState.HERO_RESET);
        }
    }
    /// <summary>
    /// Compares by reference. A miss returns 0, the same value as a match at index 0.
    /// </summary>
    int FindIndex(HeroUnit[] _array, HeroUnit _v)
    {
        for (int i = 0; i < _array.Length; i++)
        {
            if (_array[i] == _v)
                return i;
        }
        return 0;
    }



    /// <summary>
    /// 현재 캐릭터가 비어있는 슬롯 찾기
    /// </summary>
    /// <returns></returns>
    public int GetEmptySlot_InField()
    {
        // Scans from slot 0 upward and returns the first null slot. It returns -1 when all five
        // slots are filled.
        int ret = -1;
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if(mPlayerUnitOnField[i] == null)
            {
                ret = i;
                break;
            }            
        }
        return ret;
    }




    /// <summary>
    /// 개인전(싱글 배틀)시 플레이어 영웅
    /// </summary>
    public HeroUnit playerForSingleBattle{get;set;}
    /// <summary>
    /// 개인전(싱글 배틀)시 상대 영웅
    /// </summary>
    public HeroUnit enemyForSingleBattle{get;set;}
    /// <summary>
    /// 개인전 상대 설정(플레이어)
    /// </summary>
    /// <param name="_heroUnit"></param>
    private void SetSingleBattleTarget(HeroUnit _heroUnit)
    {
        // Collects every distinct hero_b from the single-battle events keyed by this unit's code.
        // For example, events with hero_b 5, 9 and 5 give the list [5, 9]. When the code has no
        // events, SetSingleBattleTargetList is not called, so the unit keeps any list it had.
        if (_heroUnit == null)
            return;
        
        int searchHeroId   = _heroUnit.unitCode;
        var dic             = DicSingleBattleEvent.dicData;

        if (dic.ContainsKey(searchHeroId))
        {
            List<InfoSingleBattleEvent> infos   = dic[searchHeroId];
            List<int> enemys1  = new List<int>();
            for (int i = 0; i < infos.Count; i++)
            {
                int targetId    = infos[i].hero_b;
                if (!enemys1.Contains(targetId))
                {
                    enemys1.Add(targetId);
                }
            }
            _heroUnit.SetSingleBattleTargetList( enemys1 );
        }
    }





    /// <summary>
    /// Sends each unit a move target along x, with players going toward +x and enemies toward -x.
    /// For example, with _dist 2, a player at x 1 targets x 3 and an enemy at x 8 targets x 6. The
    /// y and z coordinates are kept.
    /// </summary>
    public void MoveFoward(float _dist)
    {
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if (mPlayerUnitOnField[i] == null)
                continue;

            HeroUnit unitTg = mPlayerUnitOnField[i];
            Vector3 v = unitTg.tn.position;
            v.x += _dist;

            unitTg.mainFSM.In(EState.HERO_MOVE_TO_TARGET, v);
        }

        for (int i = 0; i < mEnemyUnitOnField.Count; i++)
        {
            if (mEnemyUnitOnField[i] == null)
                continue;

            HeroUnit unitTg = mEnemyUnitOnField[i];
            Vector3 v = unitTg.tn.position;
            v.x -= _dist;

            unitTg.mainFSM.In(EState.HERO_MOVE_TO_TARGET, v);
        }
    }
    /// <summary>
    /// Always returns a new list without nulls. A side other than Player or Enemy gives an empty
    /// list.
    /// </summary>
    public List<Unit> GetUnitsOnField(EUnitSide _side)
    {
        List<Unit> ret = new List<Unit>();
        if(_side == EUnitSide.Player)
        {
            foreach (var v in mPlayerUnitOnField)
            {
                if (v == null)
                    continue;
                ret.Add(v);
            }
        }
        else if(_side == EUnitSide.Enemy)
        {
            foreach (var v in mEnemyUnitOnField)
            {
                if(v == null)
                    continue;
                ret.Add(v);
            }
        }
        return ret;
    }
    /// <summary>
    /// The player result keeps null entries for empty slots, so it always has five items. A side
    /// other than Player or Enemy returns null.
    /// </summary>
    public List<HeroUnit> GetHeroUnitsOnField(EUnitSide _side)
    {
        if(_side == EUnitSide.Player)
        {
            return new List<HeroUnit>(mPlayerUnitOnField);
        }
        else if(_side == EUnitSide.Enemy)
        {
            return new List<HeroUnit>(mEnemyUnitOnField);
        }
        return null;
    }
    /// <summary>
    /// Returns true as soon as any non-null player unit reports isLive1; an all-empty field gives
    /// false.
    /// </summary>
    public bool SomeoneLive_Player()
    {
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if (mPlayerUnitOnField[i] == null)
                continue;
                
            if (mPlayerUnitOnField.Length > 0 && mPlayerUnitOnField[i].isLive1)
                    return true;
        }
        return false;
    }
    public bool SomeoneLive_Enemy()
    {
        for (int i = 0; i < mEnemyUnitOnField.Count; i++)
        {
            if (mEnemyUnitOnField[i] == null)
                continue;
                
            if (mEnemyUnitOnField.Count > 0 && mEnemyUnitOnField[i].isLive1)
                return true;
        }
        return false;
    }

    /// <summary>
    /// With every slot empty, IsAllDead finds no living unit and returns true.
    /// </summary>
    public bool IsAllPlayerHeroDead()
    {
        bool rst = IsAllDead(EUnitSide.Player);
        return rst;
    }
    public bool IsAllEnemyHeroDead()
    {
        return IsAllDead(EUnitSide.Enemy);
    }

    public void AllLiveHero_ToIdle()
    {
        // Sends HERO_IDLE to every living player and then to every living enemy. Dead units keep
        // their current state.
        HeroUnit[] arr = GetPlayerHeroOnField();

        foreach (var hu in arr)
        {
            if(hu == null)
                continue;

            if(hu.isLive1)
            {
            PlayerUnit pu1    = hu as PlayerUnit;

                pu1.mainFSM.In(EState.HERO_IDLE);
            }
        }

    // This is the same list object the manager holds, so it is iterated directly.
    List<HeroUnit> gunits    = GetEnemyUnits();
        foreach (var hu in gunits)
        {
            if(hu == null)
                continue;

            if(hu.isLive1)
            {
                hu.mainFSM.In(EState.HERO_IDLE);
            }
        }
    }
    public bool IsAllPlayer_IdleOrDead()
    {
        // Returns false at the first unit whose state is neither HERO_IDLE nor HERO_DEAD, and true
        // for an empty field.
        HeroUnit[] arr = ins.GetPlayerHeroOnField();
        foreach (var hu in arr)
        {
            if(hu == null)
                continue;

            if(hu.mainFSM.curState != EState.HERO_IDLE && hu.mainFSM.curState != EState.HERO_DEAD)
                return false;
        }
        return true;
    }
    bool IsAllDead(EUnitSide _side)
    {
        List<HeroUnit> allUnits    = GetHeroUnitsOnField(_side);
        return IsAllDead(allUnits);
    }
    /// <summary>
    /// Skips nulls and returns false at the first living unit, so an empty or all-null list counts
    /// as all dead.
    /// </summary>
    bool IsAllDead(List<HeroUnit> _allUnit)
    {
        for (int i = 0; i < _allUnit.Count; i++)
        {
            if(_allUnit[i] == null)
                continue;

            if (_allUnit[i].isLive1)
                return false;
        }

        return true;
    }
    bool IsAllDead(HeroUnit[] _heros)
    {
        for (int i = 0; i < _heros.Length; i++)
        {
            if(_heros[i] == null)
                continue;

            if (_heros[i].isLive1)
                return false;
        }
        
        return true;   
    }
    /// <summary>
    /// 필드에 올라온 영웅 구하기
    /// </summary>
    /// <returns></returns>
    public List<int> AllFieldPlayerHeros()
    {
        // Gives the unit codes of occupied slots in slot order, so empty slots leave no gap.
        List<int> l     = new List<int>();
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if (mPlayerUnitOnField[i] == null)
                continue;

            l.Add(mPlayerUnitOnField[i].unitCode);
        }
        return l;
    }
    /// <summary>
    /// Gives the enemy codes in placement order, with no null check on the entries.
    /// </summary>
    public List<int> AllEnemyHeros()
    {
        List<int> l     = new List<int>();
        for (int i = 0; i < mEnemyUnitOnField.Count; i++)
        {
            l.Add(mEnemyUnitOnField[i].unitCode);
        }
        return l;
    }
    /// <summary>
    /// Returns the first player unit whose code matches, cast with as, or null if none matches.
    /// </summary>
    public PlayerUnit GetPlayerHero(int _id)
    {
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if (mPlayerUnitOnField[i] != null && mPlayerUnitOnField[i].unitCode == _id)
                return mPlayerUnitOnField[i] as PlayerUnit;
        }
        return null;
    }
    public bool isPlayerHero_OnField(int _id)
    {
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if (mPlayerUnitOnField[i] != null && mPlayerUnitOnField[i].unitCode == _id)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Returns true unless an occupied slot holds a dead unit, so an empty field returns true.
    /// </summary>
    public bool IsPlayerAllLive()
    {
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if (mPlayerUnitOnField[i] != null && mPlayerUnitOnField[i].isLive1 == false)
                return false;
        }
        return true;
    }
    public bool IsEnemyAllLive()
    {
        for (int i = 0; i < mEnemyUnitOnField.Count; i++)
        {
            if (mEnemyUnitOnField[i] != null && mEnemyUnitOnField[i].isLive1 == false)
                return false;
        }
        return true;        
    }
    /// <summary>
    /// Picks uniformly among the living player units. The int overload of Random.Range excludes its
    /// upper bound, so the index stays within 0 to Count minus 1. With no living unit the result is
    /// null.
    /// </summary>
    public HeroUnit GetPlayerUnit_Random_OnField()
    {
        List<HeroUnit> l     = new List<HeroUnit>();
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if(mPlayerUnitOnField[i] == null)
                continue;
                
            if (mPlayerUnitOnField[i].isLive1)
            {
                l.Add(mPlayerUnitOnField[i]);
            }
        }
        if (l.Count == 0)
            return null;
        
        return l[UnityEngine.Random.Range(0, l.Count)];
    }
    /// <summary>
    /// Returns the internal array itself, not a copy, so writes by callers change the slots here.
    /// </summary>
    public HeroUnit[] GetPlayerHeroOnField()
    {
        return mPlayerUnitOnField;
    }
    public void Player_Idle_OnField()
    {
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if(mPlayerUnitOnField[i] == null)
                continue;
            
            if (mPlayerUnitOnField[i].isLive1)
            {
                mPlayerUnitOnField[i].mainFSM.In(EState.HERO_IDLE);
            }
        }
    }
    /// <summary>
    /// 스테이지 끝날 때 모든 적 영웅에게 통보
    /// </summary>
    public void Enemy_Stage_End()
    {
        // Sends HERO_STAGE_END only to living enemies, and has no null check on the entries.
        for (int i = 0; i < mEnemyUnitOnField.Count; i++)
        {
            if (mEnemyUnitOnField[i].isLive1)
            {
                mEnemyUnitOnField[i].mainFSM.In(EState.HERO_STAGE_END);
            }
        }
    }
    /// <summary>
    /// 피통이 가장 작은 사람 구하기
    /// </summary>
    /// <returns></returns>
    public PlayerUnit GetPlayerUnit_SmallestHP()
    {
        // Keeps the lowest finalHpPersent among targetable player units. The strict less-than
        // keeps the earlier slot on ties, so values 0.8, 0.3 and 0.3 in slots 0 to 2 give slot 1.
        // It returns null when no unit can be targeted.
        PlayerUnit u = null;
        float p = 0;
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if(mPlayerUnitOnField[i] == null)
                continue;

            PlayerUnit pu = mPlayerUnitOnField[i] as PlayerUnit;
            if (mPlayerUnitOnField[i].isLive_canTarget)
            {
                if (u == null)
                {
                    u = pu;
                    p = pu.unitHP.finalHpPersent;
                }
                else
                {
                    float p1 = pu.unitHP.finalHpPersent;
                    if (p1 < p)
                    {
                        p = p1;
                        u = pu;
                    }
                }
            }
        }
        return u;
    }
    /// <summary>
    /// 영웅 찾아내기
    /// </summary>
    /// <param name="_heroID"></param>
    /// <returns></returns>
    HeroUnit FindOutHero(int _heroID)
    {
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if (mPlayerUnitOnField[i] == null)
                continue;
                
            if(mPlayerUnitOnField[i].unitCode == _heroID)
                return mPlayerUnitOnField[i];
        }
        return null;
    }

    /// <summary>
    /// Recalculates each placed player with the rating it already holds.
    /// </summary>
    public void ReCalculateAbilityAll()
    {
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if(mPlayerUnitOnField[i] != null)
            {
                int unitID      = mPlayerUnitOnField[i].unitCode;
                int unitRating  = mPlayerUnitOnField[i].unitRating;
                ReCalculateAbility(unitID, unitRating);
            }
        }
    }
    /// <summary>
    /// 능력치 재계산
    /// </summary>
    /// <param name="_heroId"></param>
    public void ReCalculateAbility(int _heroId)
    {
        HeroUnit hu     = FindOutHero(_heroId);
        if(hu != null)
        {
            ReCalculateAbility(_heroId, hu.unitRating);
        }
    }
    /// <summary>
    /// Stores the rating, recalculates abilities and then resets the skill settings, in that order.
    /// A hero not on the player field is ignored.
    /// </summary>
    public void ReCalculateAbility(int _heroID, int _unitRating)
    {
        HeroUnit hu     = FindOutHero(_heroID);
        if(hu != null)
        {
            hu.unitRating   = _unitRating;
            hu.CalculateAbility();
            hu.fsmSkillPlayer.Reset_SkillSetting();
        }
    }
    public bool IsPlacedPlayer(int searchId)
    {
        HeroUnit hu     = FindOutHero(searchId);
        if(hu == null)
            return false;

        return true;
    }
    /// <summary>
    /// 자동 스킬 사용 설정
    /// </summary>
    public void AutoSkill_ValueChanged()
    {
        // Applies the current auto-skill setting to every occupied slot: AUTO_PLAY when it is on
        // and AUTO_STOP when it is off.
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if(mPlayerUnitOnField[i] == null)
                continue;

            PlayerUnit pu1  = mPlayerUnitOnField[i] as PlayerUnit;
            if (DataManager.ins.isAutoSkillOn)
            {
                pu1.fsmAuto.In(EState.HERO_SKILL_AUTO_PLAY);
            }
            else
            {
                pu1.fsmAuto.In(EState.HERO_SKILL_AUTO_STOP);
            }
        }
    }
    /// <summary>
    /// 공격받을 수 있는 유닛들
    /// </summary>
    /// <returns></returns>
    public List<HeroUnit> GetHitableUnits()
    {
        // Returns enemy units only, whatever side the caller is on, and only those with
        // isLive_canTarget set.
        List<HeroUnit> l    = new List<HeroUnit>();
        for (int i = 0; i < mEnemyUnitOnField.Count; i++)
        {
            if (mEnemyUnitOnField[i] == null)
                continue;
            if (mEnemyUnitOnField[i].isLive_canTarget)
            {
                l.Add(mEnemyUnitOnField[i]);
            }
        }
        return l;
    }
    /// <summary>
    /// 적 유닛 하나 구하기
    /// </summary>
    /// <param name="_heroID"></param>
    /// <returns></returns>
    public HeroUnit GetEnemyUnit(int _heroID)
    {
        // Returns the first enemy whose code matches, or null. There is no null check on the
        // entries.
        for (int i = 0; i < mEnemyUnitOnField.Count; i++)
        {
            if(mEnemyUnitOnField[i].unitCode == _heroID)
                return mEnemyUnitOnField[i];
        }
        return null;
    }
    /// <summary>
    /// 적 유닛 가져오기
    /// </summary>
    /// <param name="_side"></param>
    /// <returns></returns>
    public List<HeroUnit> GetEnemyUnits(EUnitSide _side)
    {
        // The side is the caller's. Player gets the manager's own enemy list, and Enemy gets a new
        // list of the player slots with nulls included.
        if (_side == EUnitSide.Player)
        {
            return mEnemyUnitOnField;
        }
        else if (_side == EUnitSide.Enemy)
        {
            return new List<HeroUnit>(mPlayerUnitOnField);
        }
        return null;
    }
    /// <summary>
    /// 적 유닛 리스트 가져오기
    /// </summary>
    /// <returns></returns>
    public List<HeroUnit> GetEnemyUnits()
    {
        return mEnemyUnitOnField;
    }
    /// <summary>
    /// 내가 적이라면 플레이어 유닛들이 있는 리스트를, 반대로 내가 플레이어라면 적들의 리스트를 줌
    /// </summary>
    /// <param name="_side"></param>
    /// <returns></returns>
    public List<Unit> GetEnemy_HeroUnits(EUnitSide _side)
    {
        // Returns the targetable opponents of _side in a new list, with nulls and untargetable
        // units left out.
        List<Unit> ret  = new List<Unit>();
        if (_side == EUnitSide.Player)
        {
            for (int i = 0; i < mEnemyUnitOnField.Count; ++i)
            {
                if (mEnemyUnitOnField[i] == null)
                    continue;
                if (mEnemyUnitOnField[i].isLive_canTarget)
                {
                    ret.Add(mEnemyUnitOnField[i]);
                }
            }
        }
        else if (_side == EUnitSide.Enemy)
        {
            for (int i = 0; i < mPlayerUnitOnField.Length; ++i)
            {
                if (mPlayerUnitOnField[i] == null)
                    continue;
                if (mPlayerUnitOnField[i].isLive_canTarget)
                {
                    ret.Add(mPlayerUnitOnField[i]);
                }
            }
        }
        return ret;
    }
    /// <summary>
    /// Here _side names the side whose units are returned, not the caller's side. It keeps units of
    /// that side that are targetable and pass Unit.InRange from _tn, using each target's bodySize.
    /// </summary>
    public List<Unit> Get_HeroUnits(Transform _tn, EUnitSide _side, float _targetLength)
    {
        List<Unit> ret      = new List<Unit>();
        if (_side == EUnitSide.Enemy)
        {
            for (int i = 0; i < mEnemyUnitOnField.Count; i++)
            {
                if (mEnemyUnitOnField[i] == null)
                    continue;
                if ( mEnemyUnitOnField[i].isLive_canTarget && 
                     Unit.InRange(_tn, mEnemyUnitOnField[i].tn, _targetLength,mEnemyUnitOnField[i].bodySize) )
                {
                    ret.Add(mEnemyUnitOnField[i]);
                }
            }
        }
        else if (_side == EUnitSide.Player)
        {
            for (int i = 0; i < mPlayerUnitOnField.Length; i++)
            {
                if(mPlayerUnitOnField[i] == null)
                    continue;
                if ( mPlayerUnitOnField[i].isLive_canTarget && 
                     Unit.InRange(_tn, mPlayerUnitOnField[i].tn, _targetLength,mPlayerUnitOnField[i].bodySize) )
                {
                    ret.Add(mPlayerUnitOnField[i]);
                }
            }
        }
        return ret;
    }
    /// <summary>
    /// Returns the targetable units on the same side as _foundUnit that pass Unit.InRange around
    /// it, for example to gather units near a hit target. A null _foundUnit gives an empty list.
    /// </summary>
    public List<Unit> GetUnitByRange(Unit _foundUnit, float _atkRange)
    {
        List<Unit> ret  = new List<Unit>();
        if(_foundUnit == null)
            return ret;

        // Through GetHeroUnitsOnField, a player side includes the null slots, which the loop then
        // skips.
        List<HeroUnit> allUnits = GetHeroUnitsOnField(_foundUnit.unitSide);
        for (int i = 0; i < allUnits.Count; i++)
        {
            if(allUnits[i] == null)
                continue;

            if ( allUnits[i].isLive_canTarget && 
                 Unit.InRange(allUnits[i].tn, _foundUnit.tn, _atkRange,allUnits[i].bodySize) )
            {
                ret.Add(allUnits[i]);
            }
        }
        return ret;
    }
    /// <summary>
    /// GetFarEnemy_CanFight? : 가장 거리가 먼 적 찾기
    /// </summary>
    /// <param name="_unit"></param>
    public Unit GetFarEnemy_CanFight(HeroUnit _unit)
    {
        // Returns the opponent with the largest CalDist along x only. Ties keep the earlier entry,
        // and the result is null when no opponent can be targeted.
        List<HeroUnit> units  = GetEnemyUnits(_unit.unitSide);
        if (units == null)
            return null;
        
        HeroUnit hu = null;
        float dist  = 0;
        for (int i = 0; i < units.Count; i++)
        {
            if(units[i] == null)
                continue;

            if (units[i].isLive_canTarget)
            {
                if (hu == null)
                {
                    hu      = units[i];
                    dist    = Unit.CalDist(units[i].tn.position.x, _unit.tn.position.x);
                }
                else
                {
                    float d1 = Unit.CalDist(units[i].tn.position.x, _unit.tn.position.x);
                    if (d1 > dist)
                    {
                        dist    = d1;
                        hu      = units[i];
                    }
                }
            }
        }
        return hu;
    }
    /// <summary>
    /// 가장 가까운 적
    /// </summary>
    /// <param name="_unit"></param>
    /// <returns></returns>
    public Unit GetNearEnemy(HeroUnit _unit)
    {
        List<HeroUnit> units  = GetEnemyUnits(_unit.unitSide);
        if (units == null)
            return null;
        
        HeroUnit hu     = null;
        // The first targetable opponent replaces this starting value, so 9999 is never compared
        // against.
        float dist      = 9999;
        for (int i = 0; i < units.Count; i++)
        {
            if(units[i] == null)
                continue;

            if (units[i].isLive_canTarget)
            {
                if (hu == null)
                {
                    hu      = units[i];
                    dist    = Unit.CalDist(units[i].tn.position.x, _unit.tn.position.x);
                }
                else
                {
                    float d1 = Unit.CalDist(units[i].tn.position.x, _unit.tn.position.x);
                    if (d1 < dist)
                    {
                        dist    = d1;
                        hu      = units[i];
                    }
                }
            }
        }
        return hu;        
    }
    /// <summary>
    /// Returns the targetable enemy with the smallest x. MoveFoward moves enemies toward -x, so
    /// this is the one furthest along that direction. The starting value is overwritten by the
    /// first candidate.
    /// </summary>
    public HeroUnit GetFontEnemy()
    {
        HeroUnit hu     = null;
        float x         = 100000000;

        for (int i = 0; i < mEnemyUnitOnField.Count; i++)
        {
            if(mEnemyUnitOnField[i] == null)
                continue;

            if (mEnemyUnitOnField[i].isLive_canTarget)
            {
                if (hu == null)
                {
                    hu = mEnemyUnitOnField[i];
                    x  = hu.tn.position.x;
                }
                else
                {
                    float x1    = mEnemyUnitOnField[i].tn.position.x;
                    if (x1 < x)
                    {
                        hu  = mEnemyUnitOnField[i];
                        x   = x1;
                    }
                }
            }
        }
        return hu;
    }

    /// <summary>
    /// Adds the delegate to the enemies present now; enemies placed later do not get it. There is
    /// no null check on the entries.
    /// </summary>
    public void AddEventForEnemy(GameEventDelegate _d)
    {
		for (int i = 0; i < mEnemyUnitOnField.Count; ++i)
        {
            mEnemyUnitOnField[i].actionNotice.Add(_d);
        }
    }
    /// <summary>
    /// Adds the delegate to the occupied player slots only.
    /// </summary>
    public void AddEventForPlayer(GameEventDelegate _d)
    {
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if(mPlayerUnitOnField[i] != null)
                mPlayerUnitOnField[i].actionNotice.Add(_d);
        }
    }

    // 필드에 올라온 모두 구하기
    public List<HeroUnit> GetHeroAll_InField()
    {
        // Lists player units in slot order, then enemies in placement order, with nulls left out.
        List<HeroUnit> l    = new List<HeroUnit>();
        for (int i = 0; i < mPlayerUnitOnField.Length; i++)
        {
            if (mPlayerUnitOnField[i] == null)
                continue;

            l.Add(mPlayerUnitOnField[i]);
        }
        for (int i = 0; i < mEnemyUnitOnField.Count; i++)
        {
            if(mEnemyUnitOnField[i] == null)
                continue;

            l.Add(mEnemyUnitOnField[i]);
        }
        return l;
    }
}

/*
 * Runs the rebirth (prestige) reset through a lazily created singleton component. A request goes
 * from TryRebirth's confirmation UI to one of the four Rebirth entry points, then to CoRebirth_1
 * (validation), CoRebirth_3 (pays jewels or shows an ad) and the coroutine CoRebirth_4_Rebirth.
 * That coroutine computes and stores the rewards in the lastGet* fields, grants them, resets the
 * leader, gold, hero levels and stage, and opens the completion screen. Pressing OK on that screen
 * saves the game and reloads the "Game" scene. The chosen mode and result callback are kept in
 * fields between the asynchronous steps.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IxvedexRebirth : MonoBehaviour
{
    public static IxvedexRebirth ins { get; private set; }

    /// <summary>
    /// Returns the existing instance or builds a new GameObject carrying the component, so repeated
    /// calls share one instance.
    /// </summary>
    public static IxvedexRebirth Create()
    {
        if (ins == null)
        {
            var obj = new GameObject("IxvedexRebirth");
            ins = obj.AddComponent<IxvedexRebirth>();
        }

        return ins;
    }

    private void OnDestroy()
    {
        // Clears the static reference only when this object is the registered instance, so a
        // second copy being destroyed cannot null out the live one.
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// Set at the start of each request; CoRebirth_3 and CoRebirth_4_Rebirth read it later to
    /// choose payment and skill point doubling.
    /// </summary>
    public RebirthWith lastRebirthMode;
    /// <summary>
    /// Kept so the asynchronous ad callback can report a failure to whoever started the rebirth.
    /// </summary>
    Action<PResult> mOnResultRebirth;

    #region 보상 계산
    // x100 1개마다 1개, 400스테이지: 4개, 700스테이지: 7개, 1000스테이지: 10개
    public static int CalRebirthHero()
    {
        // A value of -1 makes CoRebirth_4_Rebirth fall back to IxvedexHero.GetHeroByDropRate for
        // the hero id.
        return -1;
    }
    static bool CanRecive50StageHero()
    {
        if (DataManager.ins.IsRecived50StageHero() == false)
        {

            if (BossManager.GetBossClearCount() >= 5)
            {
                return true;
            }
        }

        return false;
    }
    static int CalRebirthHeroCount_()
    {
        // Integer division, e.g. a best stage of 730 gives 7 heroes and 99 gives 0.
        return (DataManager.ins.bestStageStepRebirth) / 100;
    }
    public static int CalRebirthHeroCount()
    {
        return CalRebirthHeroCount_();
    }
    public static BigInt CalRebirthGold()
    {
        // Gold is 200 per best stage step, e.g. 730 gives 146000.
        return ( new BigInt(DataManager.ins.bestStageStepRebirth) * (BigInt)200 );
    }
    public bool CanRebirth()
    {
        if (DataManager.ins.bestStageStepRebirth >= 10)

            return true;

        return false;
    }
    public void TryRebirth()
    {
        // Requests are ignored while the game is in the battle-ready state.
        if (GameManager.ins.curState == EState.GM_BATTLE_READY)
            return;



        UiRebirthTry.ins.BringIn();

    }
    public void Rebirth(Action<PResult> onResult_)
    {
        CoRebirth_1(RebirthWith.NULL, onResult_);
    }
    public void RebirthWithAdsForSP(Action<PResult> onResult_)
    {
        CoRebirth_1(RebirthWith.ADS_FOR_SP, onResult_);
    }
    public void RebirthWithAdsForGradeStone(Action<PResult> onResult_)
    {
        CoRebirth_1(RebirthWith.ADS_FOR_GRADE_STONE, onResult_);
    }
    public void RebirthWithMoreReward(Action<PResult> _onResult)
    {
        CoRebirth_1(RebirthWith.JEM_X2, _onResult);
    }
    void CoRebirth_1(RebirthWith _rebirthWith, Action<PResult> _onResult)
    {
        lastRebirthMode = _rebirthWith;
        mOnResultRebirth = _onResult;

        PResult result = new PResult();

        // The jewel check here matches the 50 jewels that CoRebirth_3 deducts. A failure returns
        // through the callback and nothing is changed.
        if (_rebirthWith == RebirthWith.JEM_X2
            && (int)DataManager.ins.jewel < 50)
        {
            result.SetFail(PResultCode.GAME_ERROR, DicMsg.ToMsg(20153));
            _onResult(result);
            return;
        }

        if (_rebirthWith == RebirthWith.ADS_FOR_GRADE_STONE
            || _rebirthWith == RebirthWith.ADS_FOR_SP)
        {
            // Ad modes fail early when no rewarded ad is loaded. On success the callback is not
            // called here.
            if (PAdsManager.ins.IsReadyRewardedAd() == false)
            {
                result.SetFail(PResultCode.GAME_ERROR, DicMsg.ToMsg(20057));
                _onResult(result);
                return;
            }
        }

        CoRebirth_3();
    }

    void CoRebirth_3()
    {
        if (lastRebirthMode == RebirthWith.JEM_X2)
        {
            DataManager.ins.MinusJewel((SInt)50);
            StartCoroutine(CoRebirth_4_Rebirth());
        }
        else if (lastRebirthMode == RebirthWith.ADS_FOR_GRADE_STONE
            || lastRebirthMode == RebirthWith.ADS_FOR_SP)
        {
            CoRebirth_3_Ads();
        }
        else
        {
            StartCoroutine(CoRebirth_4_Rebirth());
        }
    }
    private void CoRebirth_3_Ads()
    {
        // The blind is keyed by this gameObject and is dismissed in the ad result handler.
        UiSuperBlind.ins.BringIn(gameObject);
        PAdsManager.ins.ShowRewardedAd1(CoRebirth_3_Ads_Result);
    }
    private void CoRebirth_3_Ads_Result(PResult _r)
    {
        UiSuperBlind.ins.DissMiss(gameObject);

        if (_r.isSuccess == false)
        {
            // A failed or skipped ad ends the rebirth before any data changes. The stored callback
            // receives the ad's own result.
            mOnResultRebirth(_r);
            return;
        }

        StartCoroutine(CoRebirth_4_Rebirth());
    }
    void Set50StageHeroRecived()
    {
        // Sets the one-time flag only when this rebirth actually grants hero id 18.
        if (DataManager.ins.IsRecived50StageHero() == false
            && lastGetHeroId == 18
            && lastGetHeroCount > 0)
        {

            DataManager.ins.SetRecived50StageHero();
        }
    }
    void GiveHeroReward()
    {
        if (lastGetHeroCount == 0)
            return;

        IxvedexHero.GiveHeroForRebirth(lastGetHeroId, lastGetHeroCount);
    }
    IEnumerator CoRebirth_4_Rebirth()
    {
        GameManager.ins.In(EState.GM_REST_BY_REBIRTH, null);
        AtkUpByStagePlayTime.ins.In_Stop();
        StageTimeManager.ins.In_Stop();
        HeroPlayManager.ins.Stop();
        // Analytics, the rebirth event, the leader level and gold factor, and the attack-up update
        // all read DataManager.ins.stage before SetStageOneForRebirth, so they see the stage
        // reached in this run.
        PUnityAnalytics.ins.SendRebirth(DataManager.ins.stage);

        lastGetSkillPoint = 0;
        lastGetSkillPointBonus = 0;
        lastGetGold = CalRebirthGold();
        lastGetHeroId = CalRebirthHero();
        // The rewards are stored in the lastGet* fields before being applied, so the completion UI
        // can show them.
        if (lastGetHeroId == -1)
        {
            lastGetHeroId = IxvedexHero.GetHeroByDropRate();
        }
        lastGetHeroCount = CalRebirthHeroCount();

        Set50StageHeroRecived();
        GiveHeroReward();
        
        // The count is captured before the increment, so lastRebirthCount holds the value from
        // before this rebirth.
        CatchLastRebirthCount();
        PlusRebirthCount();

        int skillPoint = CalculateSkillPoint();
        lastGetSkillPoint = skillPoint;

        // Both paid modes double the points. For example, 365 base points become 730, so the bonus
        // is 365 and lastGetSkillPoint stays at the base 365.
        if (lastRebirthMode == RebirthWith.ADS_FOR_SP)
        {
            skillPoint *= 2;
            lastGetSkillPointBonus = skillPoint - lastGetSkillPoint;
        }
        if (lastRebirthMode == RebirthWith.JEM_X2)
        {
            int plus = skillPoint;
            skillPoint *= 2;
            lastGetSkillPointBonus = skillPoint - plus;
        }

        GameEvent.ins.Event_Rebirth_Start(DataManager.ins.stage);


        PlusUnUsedSkillPoint(skillPoint);


        //1 - 리더 교채후 - 레벨 상승//
        ResetLeader();
        ResetHeroGold();
        ResetHeroLevel();
        RebirthManager.UpdateRebirthAtkUp(BossManager.GetBossClearCount(), DataManager.ins.stage);

        //스케일스톤//
        ResetGaebal();

        // Gold changes and the damage system stay locked from here until StartGameLoadAgainRoutine
        // clears them just before the scene reload.
        DataManager.ins.lockGold = true;
        HeroUnit.lockDamageSystem = true;
        RewardedStageManager.ins.ClearRewardedStageData();
        DataManager.ins.SetStageOneForRebirth();
        DataManager.ins.ClearOccurredSingleBattleStage();
        PTotalPlayTime.Ins.Playtime_StepRebirth_Zero();


        GameEvent.ins.EventChangedStage(DataManager.ins.stage);
        GameBackground.ins.ChangeBackground(DataManager.ins.stage, false);
        UnitManager.ins.ReadyForStageStart();
        GameManager.ins.AddEnemyEvent();
        UiRebirthTry.ins.BringIn_UiRebirthComplete();
        UiSuperBlind.ins.BringIn(gameObject);

        // Real-time wait, so it is not affected by Time.timeScale.
        yield return new WaitForSecondsRealtime(1);
        UiSuperBlind.ins.DissMiss(gameObject);

        // The OK handler is attached only after the blind lifts, which leads to In_GameBattle and
        // the scene reload.
        UiRebirthComplete.ins.onOK = In_GameBattle; 
    }

    private void In_GameBattle()
    {
        UiSuperBlind.ins.BringIn(gameObject);
        UiLoading.ins.BringIn(StartGameLoadAgain);
    }

    void StartGameLoadAgain()
    {
        StartCoroutine(StartGameLoadAgainRoutine());
    }

    IEnumerator StartGameLoadAgainRoutine()
    {
        // Saving happens before saving is disabled, so the reset state is written once before the
        // reload.
        SaveManager.ins.Save();
        SaveManager.ins.SetCanSave(false);

        DataManager.ins.lockGold = false;
        HeroUnit.lockDamageSystem = false;

        var _operation = SceneManager.LoadSceneAsync("Game", LoadSceneMode.Single);
        while (true)
        {
            // The load progress is scaled to fill 80% of the loading bar.
            UiLoading.ins.progress = _operation.progress * 0.8f;
            yield return null;
        }
    }
    #endregion

    #region 환생 상태 보여주기
    /// <summary>
    /// Results of the most recent rebirth, written by CoRebirth_4_Rebirth for display.
    /// </summary>
    public int lastGetSkillPoint;
    public int lastGetSkillPointBonus;
    public int lastGetHeroId;
    public int lastGetHeroCount;
    public BigInt lastGetGold = new BigInt(0);
    #endregion

    #region 리더 로직
    static int GetRandomLeader()
    {
        var list = new List<int>();
        foreach (var v in DicLeader.dicData)
        {
            list.Add(v.Value.id);
        }

        // Random.Range with ints excludes the upper bound, so any entry can be picked. The
        // dictionary must hold at least one leader.
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
    /// <summary>
    /// Leaves out the current leader, so at least one other id must exist.
    /// </summary>
    static int GetRandomLeader(int _currentLeader)
    {
        var list = new List<int>();
        foreach (var v in DicLeader.dicData)
        {
            if (v.Value.id == _currentLeader)
                continue;
            list.Add(v.Value.id);
        }

        return list[UnityEngine.Random.Range(0, list.Count)];
    }
    int CalLeaderLevel(int _stageToLevel)
    {
        // Rounds up per 100 stages, e.g. stage 250 gives 3 and stage 0 gives 0.
        int level = Mathf.CeilToInt(_stageToLevel / 100f);

        return level;
    }
    public static void ChangeLeaderByRandom()
    {
        DataManager.ins.leader = GetRandomLeader();
    }
    void ResetLeader()
    {
        ChangeLeaderByRandom();
        // The leader level gained is added to the existing level, so it grows across rebirths.
        DataManager.ins.leaderLevel += CalLeaderLevel(DataManager.ins.stage);

        int bestStage = Mathf.Min(DataManager.ins.stage, 4000);
        // This equals stage × 0.025 with the stage capped at 4000. For example, stage 1000 gives
        // 25 and any stage of 4000 or more gives 100.
        float value = 0.005f * (bestStage / 20f) * 100f;
        DataManager.ins.SetLeaderGoldFactor((int)value);
    }
    #endregion
    #region 재화 추가
    void ResetHeroGold()
    {
        // Gold is replaced by the computed rebirth gold, not added to.
        DataManager.ins.SetGold(lastGetGold);
    }
    void ResetHeroLevel()
    {
        DataManager.ins.ResetHeroLevel();
    }
    #endregion
    #region 스케일스톤
    void ResetGaebal()
    {
        GaeBal.ins.ResetData();
        GaeBal.ins.Stop();
        UiGaeBal.ins.UpdateDisplay();
    }
    #endregion

    #region 환생 횟수
    public int lastRebirthCount { get; private set; }
    void CatchLastRebirthCount()
    {
        lastRebirthCount = DataManager.ins.rebirthCount;
    }
    void PlusRebirthCount()
    {
        DataManager.ins.rebirthCount++;
    }
    #endregion
    #region 승급석 추가
    public static int CalculateGradetone2(int _stage)
    {
        // Integer division, e.g. stage 57 gives 5.
        return _stage / 10;
    }
    public static int CalculateSkillPoint()
    {
        // Half the best stage step, rounded down, e.g. 730 gives 365.
        int sp = DataManager.ins.bestStageStepRebirth / 2;

        return sp;
    }
    void PlusUnUsedSkillPoint(int _skillPoint)
    {
        DataManager.ins.PlusSkillPoint((BigInt)_skillPoint);
    }
    public static BigInt GoleMultiByRebirthCount()
    {
        return new BigInt(DataManager.ins.leaderGoldFacotr);
    }
    #endregion
}

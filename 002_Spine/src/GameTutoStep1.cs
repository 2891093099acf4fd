/*
 * Runs the first in-game tutorial. Play takes a set of GameLock locks and subscribes to stage
 * start; when stage 1 starts, PlayRoutine guides the player through the hero panel, one hero's
 * detail view, a manual skill, its tooltip and the auto-skill toggle. Between prompts the routine
 * stops and resumes GameSpeed and waits on UiTutorial flags. It releases locks as each feature is
 * introduced, frees the rest at the end, and then removes itself.
 */
using System.Collections;
using UnityEngine;

public class GameTutoStep1 : MonoBehaviour
{
    /// <summary>
    /// Guards the onStage_Start subscription, so repeated calls neither add the handler twice nor
    /// remove one that was never added.
    /// </summary>
    private bool mActiveEvent_stageStar;

    /// <summary>
    /// The locks are taken right away, before stage 1 starts, and are held until PlayRoutine
    /// releases each one.
    /// </summary>
    public void Play()
    {
        GameLock.ins.lock_ui_levelUp.LockBy(this);

        GameLock.ins.lock_ui_skillUse.LockBy(this);

        GameLock.ins.lock_ui_topButtons.LockBy(this);
        GameLock.ins.lock_ui_btnDogam.LockBy(this);

        GameLock.ins.lock_singleBattle.LockBy(this);

        GameLock.ins.lock_heroPushToBattleAuto.LockBy(this);

        GameLock.ins.lock_playerDie.LockBy(this);

        GameLock.ins.lock_enemyDie.LockBy(this);
        
        // Shows the auto-skill toggle's lock overlay; it is hidden again only at the auto-skill
        // prompt near the end of the routine.
        UiHeroAutoSkillToggle.ins.isLock.SetActive(true);
        GameLock.ins.lock_autoSkill.LockBy(this);

        GameLock.ins.lock_givePieceOrGradeStone.LockBy(this);

        AddEvent_StageStar();
    }

    void AddEvent_StageStar()
    {
        if (mActiveEvent_stageStar == false)
        {
            mActiveEvent_stageStar = true;
            GameEvent.ins.onStage_Start += Start_Tutorial_1;
        }
    }

    void RemoveEvent_StageStart()
    {
        if (mActiveEvent_stageStar == true)
        {
            mActiveEvent_stageStar = false;
            if (GameEvent.ins != null)
                GameEvent.ins.onStage_Start -= Start_Tutorial_1;
        }
    }

    void Start_Tutorial_1()
    {
        // This runs on every stage start but acts only on stage 1. It unsubscribes first so that a
        // later stage start cannot launch a second PlayRoutine.
        if (DataManager.ins.stage == 1)
        {
            RemoveEvent_StageStart();
            StartCoroutine(PlayRoutine());
        }
    }

    IEnumerator PlayRoutine()
    {
        GameLock.ins.lock_stageEndCheck.LockBy(this);

        // Step 1 is recorded as complete as soon as the routine begins, before any prompt appears,
        // so a later GameTutorial.PlayTutorial call will skip it.
        GameTutorial.ins.CompleteTutorialStep(1);

        // Polls every half second of scaled time. No yield separates the passing check from taking
        // lockStartTutorial, so no other tutorial can pass the same check in between.
        while (GameTutorial.ins.CanIplayTutorial() == false)
            yield return new WaitForSeconds(.5f);


        //-------------------------------------------------
        GameLock.ins.lockStartTutorial.LockBy(this);

        {
            UiTutorial.ins.BringIn();
            UiTutorial.ins.ShowBlind();
            UiTutorial.ins.SetText(DicMsg.ToMsg(20032));
            yield return new WaitUntil(() => UiTutorial.ins.canNext);
        }

        {
            UiTutorial.ins.SetText(DicMsg.ToMsg(20033));
            yield return new WaitUntil(() => UiTutorial.ins.canNext);
        }

        UiTutorial.ins.HideBlind();
        UiTutorial.ins.HideText();
        yield return new WaitUntil(() => UiTutorial.ins.blindClosed);

        UiTutorial.ins.DissMiss();


        // Releasing this lock lets hero 14 enter battle; the routine then waits until that unit
        // reports it can fight.
        GameLock.ins.lock_heroPushToBattleAuto.UnLockBy(this);
        var _playerUnit = UnitManager.ins.GetPlayerHero(14);
        yield return new WaitUntil(() => _playerUnit.CanFight());


        // Each Stop in this routine is keyed by this gameObject and paired with a later Resume on
        // the same object.
        GameSpeed.ins.Stop(gameObject);

        // This lighter check skips the lockStartTutorial test, which would fail here because this
        // routine holds that lock.
        while (GameTutorial.ins.CanIplayTutorialContinue() == false)
            yield return null;


        // UI
        {
            UiTutorial.ins.BringIn();
            UiTutorial.ins.ShowBlind();
            UiTutorial.ins.SetText(DicMsg.ToMsg(20034));
            yield return new WaitUntil(() => UiTutorial.ins.canNext);
        }

        UiTutorial.ins.HideText();
        yield return new WaitUntil(() => UiTutorial.ins.textClosed);

        UiHeroPieces.ins.SelectedPosition(0, false);
        UiDogamFilter.ins.ResetFilterForTutorial();

        var _btnPoint = TutorialTarget.Get("BtnDogam").position;
        // The shown mask (300) and the accepted click area (200) are sized separately around the
        // same point.
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 300);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 200, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);

        UiTutorial.ins.HideShowMaskPoint();
        UiTutorial.ins.HideBlind();

        UiHeroPieces.ins.BringIn();
        UiSuperBlind.ins.BringIn(gameObject);
        // WaitForSecondsRealtime counts unscaled time, so this half-second wait around the super
        // blind is unaffected by Time.timeScale.
        yield return new WaitForSecondsRealtime(.5f);
        UiSuperBlind.ins.DissMiss(gameObject);

        UiTutorial.ins.ShowBlind();

        _btnPoint = TutorialTarget.Get("dogam_tuto_hero").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 500, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);


        UiTutorial.ins.HideShowMaskPoint();
        // Hero 14 is selected in code after the tap, and its detail view is filled before it is
        // brought in.
        UiHeroPieces.ins.Tutorial_SelectHero(14);

        UiHeroDetail.ins.SetHero(14);
        UiHeroDetail.ins.BringIn(null);


        UiTutorial.ins.SetText(DicMsg.ToMsg(20035));
        yield return new WaitUntil(() => UiTutorial.ins.canNext);

        UiTutorial.ins.HideText();
        UiTutorial.ins.HideBlind();
        yield return new WaitUntil(() => UiTutorial.ins.textClosed);

        UiTutorial.ins.DissMiss();

        // The game resumes only after the player closes the hero panel.
        yield return new WaitWhile(() => UiHeroPieces.ins.gameObject.activeSelf);

        GameSpeed.ins.Resume(gameObject);

        GameLock.ins.lock_enemyDie.UnLockBy(this);
        GameLock.ins.lock_ui_btnDogam.UnLockBy(this);

        // Forces the skill ready, then waits 2 s of real time, for a skill target, and for
        // CanUseSkill(true) to report Success.
        _playerUnit.unitInfo.skillCooldown.SetReadyNow();
        yield return new WaitForSecondsRealtime(2f);
        yield return new WaitUntil(() => _playerUnit.HasSkillTarget_With_SetTargetForSkill());
        yield return new WaitUntil(() => _playerUnit.CanUseSkill(true) == eGameMessage.Success);


        GameSpeed.ins.Stop(gameObject);

        while (GameTutorial.ins.CanIplayTutorialContinue() == false)
            yield return null;

        UiTutorial.ins.BringIn();
        UiTutorial.ins.ShowBlind();
        UiTutorial.ins.SetText(DicMsg.ToMsg(20036));
        yield return new WaitUntil(() => UiTutorial.ins.canNext);

        UiTutorial.ins.SetText(DicMsg.ToMsg(20037));
        yield return new WaitUntil(() => UiTutorial.ins.canNext);

        UiTutorial.ins.HideText();
        yield return new WaitUntil(() => UiTutorial.ins.textClosed);

        var _item = UiHeroState.ins.GetItem(14);
        var _heroUiPoint = _item.transform.position;
        UiTutorial.ins.ShowMaskPoint(_heroUiPoint, 600);
        UiTutorial.ins.WaitClickMaskPoint(_heroUiPoint, 400, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);

        // The game resumes and the skill fires in code once the masked tap on the hero item
        // registers.
        GameSpeed.ins.Resume(gameObject);

        _playerUnit.UseSkill();

        UiTutorial.ins.HideShowMaskPoint();
        UiTutorial.ins.HideBlind();
        yield return new WaitUntil(() => UiTutorial.ins.blindClosed);

        UiTutorial.ins.DissMiss();



        GameLock.ins.lock_ui_skillUse.UnLockBy(this);

        yield return new WaitForSecondsRealtime(.5f);

        GameSpeed.ins.Stop(gameObject);

        UiTutorial.ins.BringIn();
        UiTutorial.ins.SetText(DicMsg.ToMsg(20209));
        yield return new WaitUntil(() => UiTutorial.ins.canNext);

        UiTutorial.ins.HideText();
        yield return new WaitUntil(() => UiTutorial.ins.textClosed);

        _item = UiHeroState.ins.GetItem(14);
        _heroUiPoint = _item.transform.position;
        UiTutorial.ins.ShowMaskPoint(_heroUiPoint, 600);
        UiTutorial.ins.WaitClickMaskPoint(_heroUiPoint, 400, UiTutorial.eTouchMode.ONE);

        // The tap is armed but not awaited: after a fixed 2 s of real time the mask goes away and
        // hero 14's tooltip opens anyway.
        yield return new WaitForSecondsRealtime(2f);
        UiTutorial.ins.HideBlind();
        UiTutorial.ins.HideShowMaskPoint();
        UiTooltip.ins.In_BringIn(14);

        GameSpeed.ins.Resume(gameObject);

        yield return new WaitForSecondsRealtime(2f);

        GameSpeed.ins.Stop(gameObject);

        UiTutorial.ins.SetText(DicMsg.ToMsg(20180));
        UiTutorial.ins.ShowBlind();
        var _autoSkillPoint = UiHeroAutoSkillToggle.ins.gameObject.transform.position;
        UiTutorial.ins.ShowMaskPoint(_autoSkillPoint, 600);
        UiTutorial.ins.WaitClickMaskPoint(_autoSkillPoint, 400, UiTutorial.eTouchMode.ONE);
        UiHeroAutoSkillToggle.ins.isLock.SetActive(false);

        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        UiTutorial.ins.HideShowMaskPoint();
        UiTutorial.ins.HideBlind();
        // The lock is released before the toggle's value-changed handler runs, so the handler sees
        // it already off.
        GameLock.ins.lock_autoSkill.UnLockBy(this);
        UiHeroAutoSkillToggle.ins.BtnAutoSkill_ValueChanged();

        UiTutorial.ins.HideText();
        yield return new WaitUntil(() => UiTutorial.ins.textClosed);
        UiTutorial.ins.DissMiss();

        GameSpeed.ins.Resume(gameObject);
        UiTooltip.ins.In_BringIn(14);


        // Together with the earlier unlocks, this releases every lock taken in Play and in this
        // routine.
        GameLock.ins.lock_stageEndCheck.UnLockBy(this);
        GameLock.ins.lock_givePieceOrGradeStone.UnLockBy(this);
        GameLock.ins.lock_singleBattle.UnLockBy(this);
        GameLock.ins.lock_ui_topButtons.UnLockBy(this);
        GameLock.ins.lock_ui_levelUp.UnLockBy(this);
        GameLock.ins.lock_playerDie.UnLockBy(this);

        // lockStartTutorial is released last, so a waiting tutorial can pass CanIplayTutorial only
        // after this one is fully unwound.
        GameLock.ins.lockStartTutorial.UnLockBy(this);
        DestroyImmediate(this);
    }
}

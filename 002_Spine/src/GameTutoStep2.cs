/*
 * Runs tutorial step 2 as two coroutines joined by events. Play takes several GameLock locks,
 * shows the all-upgrade lock overlay and subscribes Start_Tutorial_2 to stage start. When the
 * stage is exactly 2, that handler unsubscribes and starts PlayRoutine. PlayRoutine guides one
 * level-up tap, then the all-upgrade button, subscribes to the hero talk's bring-in end and
 * unlocks single battle. When that event fires, Co_Tutorial_2_SingleBattle shows four message
 * pages, releases the remaining locks and removes the component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameTutoStep2 : MonoBehaviour
{
    public void Play()
    {
        GameLock.ins.lock_ui_levelUp.LockBy(this);
        GameLock.ins.lock_playerDie.LockBy(this);
        GameLock.ins.lock_ui_topButtons.LockBy(this);
        GameLock.ins.lock_singleBattle.LockBy(this);
        UiHeroState_AllUpgrade.ins.isLock.SetActive(true);
        GameLock.ins.lock_givePieceOrGradeStone.LockBy(this);
        AddEvent();
    }

    bool mActiveEvent;
    void AddEvent()
    {
        if (mActiveEvent == false)
        {
            mActiveEvent = true;
            GameEvent.ins.onStage_Start += Start_Tutorial_2;
        }
    }

    void RemoveEvent()
    {
        if (mActiveEvent)
        {
            mActiveEvent = false;
            if (GameEvent.ins != null)
            {
                GameEvent.ins.onStage_Start -= Start_Tutorial_2;
            }
        }
    }
    
    void OnDestroy()
    {
        RemoveEvent();
        RemoveEvent_HeroTalk();
    }

    void Start_Tutorial_2()
    {
        // Uses equality rather than a threshold, so the tutorial starts only on a stage start
        // where stage is exactly 2.
        if (DataManager.ins.stage == 2)
        {
            RemoveEvent();
            StartCoroutine(PlayRoutine());
        }
    }

    /// <summary>
    /// A separate flag guards the hero-talk subscription; OnDestroy clears both flags so neither
    /// handler outlives the component.
    /// </summary>
    bool mActiveEvent_heroTalk;
    void AddEvent_HeroTalk()
    {
        if (mActiveEvent_heroTalk == false)
        {
            mActiveEvent_heroTalk = true;
            UiHeroTalk.ins.onBringInEnd += Start_Tutorial_2_singleBattle;
        }
    }

    void RemoveEvent_HeroTalk()
    {
        if (mActiveEvent_heroTalk)
        {
            mActiveEvent_heroTalk = false;
            if (UiHeroTalk.ins != null)
            {
                UiHeroTalk.ins.onBringInEnd -= Start_Tutorial_2_singleBattle;
            }
        }
    }


    void Start_Tutorial_2_singleBattle()
    {
        RemoveEvent_HeroTalk();
        StartCoroutine(Co_Tutorial_2_SingleBattle());
    }


    IEnumerator PlayRoutine()
    {
        // lockStartTutorial is held across both coroutines and released only at the end of the
        // single-battle part.
        GameLock.ins.lockStartTutorial.LockBy(this);
        GameTutorial.ins.CompleteTutorialStep(2);

        PlayerUnit _playerUnit = UnitManager.ins.GetPlayerHero(HeroId.황량이);
        // lockHpDown is taken here and held until the single-battle coroutine releases it.
        GameLock.ins.lockHpDown.LockBy(this);
        
        // CanFight is passed as a method group, and WaitUntil evaluates it every frame.
        yield return new WaitUntil(_playerUnit.CanFight);
        GameSpeed.ins.Stop(gameObject);
        
        // Unlike the half-second polling in other steps, this checks CanIplayTutorialContinue
        // every frame.
        while (!GameTutorial.ins.CanIplayTutorialContinue())
        {
            yield return null;
        }

        UiTutorial.ins.BringIn();
        UiTutorial.ins.ShowBlind();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20038));
        yield return new WaitUntil(() => UiTutorial.ins.canNext);
        UiTutorial.ins.SetText(DicMsg.ToMsg(20039));
        yield return new WaitUntil(() => UiTutorial.ins.canNext);
        
        // The level-up lock is released only after both message pages, just before the level-up
        // highlight appears.
        GameLock.ins.lock_ui_levelUp.UnLockBy(this);
        
        UiTutorial.ins.HideText();

        UiSuperBlind.ins.BringIn(gameObject);
        // WaitForSecondsRealtime ignores Time.timeScale, so this half second elapses however
        // GameSpeed pauses the game.
        yield return new WaitForSecondsRealtime(0.5f);
        UiSuperBlind.ins.DissMiss(gameObject);

        UiItemHeroState _item = UiHeroState.ins.GetItem(HeroId.황량이);
        UiTutorial.ins.ShowMaskPoint(_item.GetTutorialPoint_LevelUp(), 500);
        UiTutorial.ins.WaitClickMaskPoint(_item.GetTutorialPoint_LevelUp(), 400);
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        // The player's gold is set to the value from GetAllUpgradeGold_1 just before
        // UpgradeByTutorial runs.
        BigInt _catchedAllUpgradeGold = LevelUpGoldCatchSystem.ins.GetAllUpgradeGold_1();
        DataManager.ins.SetGold(_catchedAllUpgradeGold);
        _item.UpgradeByTutorial();

        UiTutorial.ins.HideShowMaskPoint();
        GameSpeed.ins.Resume(gameObject);
        UiTutorial.ins.HideBlind();
        // The coroutine waits for blindClosed before DissMiss, so the blind finishes closing
        // first.
        yield return new WaitUntil(() => UiTutorial.ins.blindClosed);
        UiTutorial.ins.DissMiss();


        // This is a scaled two-second wait after Resume, so game time runs before the next pause.
        yield return new WaitForSeconds(2f);
        GameSpeed.ins.Stop(gameObject);
        UiTutorial.ins.BringIn();
        UiTutorial.ins.SetText(DicMsg.ToMsg(20181));
        Vector3 _allLvUpBtn = UiHeroState.ins.mAllUpgrade.transform.position;
        UiTutorial.ins.ShowMaskPoint(_allLvUpBtn, 600);
        UiTutorial.ins.WaitClickMaskPoint(_allLvUpBtn, 400);
        // The all-upgrade button is activated and its overlay hidden only after the mask is
        // placed, making it usable while the tap is awaited.
        UiHeroState.ins.mAllUpgrade.gameObject.SetActive(true);
        UiHeroState_AllUpgrade.ins.isLock.SetActive(false);
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);

        UiTutorial.ins.HideShowMaskPoint();
        UiTutorial.ins.HideBlind();
        UiTutorial.ins.HideText();
        UiTutorial.ins.DissMiss();
        GameSpeed.ins.Resume(gameObject);


        // The handler is registered before single battle is unlocked, so it is in place for a hero
        // talk that follows.
        AddEvent_HeroTalk();
        GameLock.ins.lock_singleBattle.UnLockBy(this);

        // Each hero in the field has its main state machine put into HERO_THINK.
        foreach (var _unit in UnitManager.ins.GetHeroAll_InField())
        {
            _unit.mainFSM.In(EState.HERO_THINK);
        }
    }



    IEnumerator Co_Tutorial_2_SingleBattle()
    {
        // Auto-advance of the hero talk stays locked while these pages show and is released with
        // the other locks below.
        UiHeroTalk.ins.lockAutoNext.LockBy(this);
        UiTutorial.ins.BringIn();
        UiTutorial.ins.ShowBlind();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20040));
        yield return new WaitUntil(() => UiTutorial.ins.canNext);
        UiTutorial.ins.SetText(DicMsg.ToMsg(20041));
        yield return new WaitUntil(() => UiTutorial.ins.canNext);
        UiTutorial.ins.SetText(DicMsg.ToMsg(20042));
        yield return new WaitUntil(() => UiTutorial.ins.canNext);
        UiTutorial.ins.SetText(DicMsg.ToMsg(20179));
        yield return new WaitUntil(() => UiTutorial.ins.canNext);

        UiTutorial.ins.HideBlind();
        UiTutorial.ins.HideText();
        // Waiting for blindClosed keeps DissMiss and the lock releases from running while the
        // blind is still closing.
        yield return new WaitUntil(() => UiTutorial.ins.blindClosed);
        UiTutorial.ins.DissMiss();
        GameLock.ins.lockHpDown.UnLockBy(this);
        GameLock.ins.lock_playerDie.UnLockBy(this);
        UiHeroTalk.ins.lockAutoNext.UnLockBy(this);
        GameLock.ins.lock_stageEndCheck.UnLockBy(this);
        GameLock.ins.lock_ui_topButtons.UnLockBy(this);
        GameLock.ins.lock_givePieceOrGradeStone.UnLockBy(this);
        


        GameTutorial.ins.CompleteTutorialStep(2);
        GameLock.ins.lockStartTutorial.UnLockBy(this);
        // Removes only this component; both subscriptions were already cleared, so OnDestroy does
        // nothing further.
        DestroyImmediate(this);
    }
}

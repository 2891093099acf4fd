/*
 * Runs a one-time tutorial on skill upgrades, triggered at the first stage start after at least
 * one rebirth. Play only subscribes to the stage-start event. Each stage start checks
 * rebirthCount, and once it is positive the handler unsubscribes and starts the coroutine. The
 * coroutine marks step 7 complete, waits until tutorials may play and pauses the game. It then
 * leads the player to the first hero in the list and its skill-up group, shows closing messages,
 * resumes the game and destroys itself.
 */
using System.Collections;
using UnityEngine;

public class GameTutoStep7 : MonoBehaviour
{
    /// <summary>
    /// True while OnStageStart is subscribed; it guards AddEvent and RemoveEvent against repeats.
    /// </summary>
    bool mActiveEvent;

    /// <summary>
    /// Unlike steps 4 to 6, Play takes no feature lock here; it only subscribes.
    /// </summary>
    public void Play()
    {
        AddEvent();
    }

    void AddEvent()
    {
        if(!mActiveEvent)
        {
            mActiveEvent = true;
            GameEvent.ins.onStage_Start += OnStageStart;
        }
    }

    void RemoveEvent()
    {
        if(mActiveEvent)
        {
            mActiveEvent = false;
            if(GameEvent.ins != null)
            {
                GameEvent.ins.onStage_Start -= OnStageStart;
            }
        }
    }

    void OnStageStart()
    {
        // While rebirthCount is 0, every stage start is ignored. The first start with a count of 1
        // or more fires once.
        if(DataManager.ins.rebirthCount > 0)
        {
            RemoveEvent();
            StartCoroutine(PlayTutorial());
        }
    }

    void OnDestroy()
    {
        RemoveEvent();
    }

    IEnumerator PlayTutorial()
    {
        GameTutorial.ins.CompleteTutorialStep(7);

        while(!GameTutorial.ins.CanIplayTutorial())
        {
            yield return new WaitForSeconds(0.5f);
        }

        GameLock.ins.lockStartTutorial.LockBy(this);
        GameSpeed.ins.Stop(gameObject);
        UiSuperBlind.ins.BringIn(gameObject);
        yield return new WaitForSecondsRealtime(0.5f);
        UiSuperBlind.ins.DissMiss(gameObject);

        UiTutorial.ins.BringIn();
        UiTutorial.ins.ShowBlind();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20135));
        yield return new WaitUntil(()=> UiTutorial.ins.canNext );

        UiTutorial.ins.SetText(DicMsg.ToMsg(20125));
        yield return new WaitUntil(()=> UiTutorial.ins.canNext );
        UiTutorial.ins.HideText();

        // Only the filter is reset here; the hero list is not first set back to position 0 as in
        // steps 4 to 6.
        UiDogamFilter.ins.ResetFilterForTutorial();
        UiTutorial.ins.ShowMaskPoint(TutorialTarget.Get("BtnDogam").position, 300);
        UiTutorial.ins.WaitClickMaskPoint(TutorialTarget.Get("BtnDogam").position, 200, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(()=>UiTutorial.ins.touchedMaskPoint );
        UiTutorial.ins.HideShowMaskPoint();
        

        UiHeroPieces.ins.BringIn();
        UiSuperBlind.ins.BringIn(gameObject);
        yield return new WaitForSecondsRealtime(0.5f);
        UiItemHeros uiItem = UiHeroPieces.ins.GetItem_First();
        UiHeroPieces.ins.ScrollTo(uiItem);
        // One frame passes so the scroll is applied before the item's position is read.
        yield return null;

        UiSuperBlind.ins.DissMiss(gameObject);
        UiTutorial.ins.ShowMaskPoint(uiItem.transform.position , 600);
        UiTutorial.ins.WaitClickMaskPoint(uiItem.transform.position, 500, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(()=>UiTutorial.ins.touchedMaskPoint );
        UiTutorial.ins.HideShowMaskPoint();


        int targetHeroId = uiItem.infoHero.id;
        UiHeroPieces.ins.Tutorial_SelectHero(targetHeroId);
        UiHeroDetail.ins.SetHero(targetHeroId);
        UiHeroDetail.ins.BringIn();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20136));
        yield return new WaitUntil(()=> UiTutorial.ins.canNext );
        UiTutorial.ins.HideText();
        // Looked up in TutorialTarget's registry; Get throws if no target named "skillup-group"
        // has registered.
        Vector3 tutoGradeUpPos = TutorialTarget.Get("skillup-group").position;
        UiTutorial.ins.ShowMaskPoint(tutoGradeUpPos, 800);
        UiTutorial.ins.WaitClickMaskPoint(tutoGradeUpPos, 700, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(()=>UiTutorial.ins.touchedMaskPoint );
        UiTutorial.ins.HideShowMaskPoint();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20137));
        yield return new WaitUntil(()=> UiTutorial.ins.canNext );

        UiTutorial.ins.SetText(DicMsg.ToMsg(20138));
        yield return new WaitUntil(()=> UiTutorial.ins.canNext );
        UiTutorial.ins.HideText();
        
        // The blind must report closed before the tutorial UI is dismissed and the game resumes.
        UiTutorial.ins.HideBlind();
        yield return new WaitUntil(()=>UiTutorial.ins.blindClosed );
        UiTutorial.ins.DissMiss();
        GameSpeed.ins.Resume(gameObject);

        GameLock.ins.lock_uiGradeUp.UnLockBy(this);
        GameLock.ins.lockStartTutorial.UnLockBy(this);
        DestroyImmediate(this);
    }
}

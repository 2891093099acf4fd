/*
 * Runs a one-time tutorial on grading heroes up, triggered when the grade-up stone amount becomes
 * positive. Play locks the grade-up UI and subscribes to DataManager's stone-changed event. The
 * handler unsubscribes on the first positive value and starts the coroutine. The coroutine marks
 * step 6 complete, waits until tutorials may play and pauses the game. It then leads the player
 * through the hero list to the first item and its grade-up group, and finally resumes, releases
 * both locks and destroys the component.
 */
using System.Collections;
using UnityEngine;

public class GameTutoStep6 : MonoBehaviour
{
    /// <summary>
    /// True while OnChangedGradeStone is subscribed; it keeps subscription and removal from
    /// happening twice.
    /// </summary>
    bool mAddEvent;

    void OnDestroy()
    {
        RevEvent();
    }

    public void Play()
    {
        GameLock.ins.lock_uiGradeUp.LockBy(this);
        AddEvent();
    }

    void AddEvent()
    {
        if(!mAddEvent)
        {
            mAddEvent = true;
            DataManager.ins.onChangedGradeStone += OnChangedGradeStone;
        }
    }

    void RevEvent()
    {
        if(mAddEvent)
        {
            mAddEvent = false;
            // DataManager may already be destroyed when OnDestroy runs during teardown, hence the
            // null check.
            if(DataManager.ins != null)
            {
                DataManager.ins.onChangedGradeStone -= OnChangedGradeStone;
            }
        }
    }

    void OnChangedGradeStone(BigInt gradeUpStone)
    {
        // A value of zero keeps the subscription in place. For example, stones dropping to 0 do
        // nothing, while a change to 1 starts the tutorial.
        if(gradeUpStone > 0)
        {
            RevEvent();
            StartCoroutine(PlayTutorial());
        }
    }

    IEnumerator PlayTutorial()
    {
        GameTutorial.ins.CompleteTutorialStep(6);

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

        UiTutorial.ins.SetText(DicMsg.ToMsg(20131));
        yield return new WaitUntil(()=> UiTutorial.ins.canNext );

        UiTutorial.ins.SetText(DicMsg.ToMsg(20125));
        yield return new WaitUntil(()=> UiTutorial.ins.canNext );
        UiTutorial.ins.HideText();

        UiHeroPieces.ins.SelectedPosition(0, false);
        UiDogamFilter.ins.ResetFilterForTutorial();
        UiTutorial.ins.ShowMaskPoint(TutorialTarget.Get("BtnDogam").position, 300);
        UiTutorial.ins.WaitClickMaskPoint(TutorialTarget.Get("BtnDogam").position, 200, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(()=>UiTutorial.ins.touchedMaskPoint );
        UiTutorial.ins.HideShowMaskPoint();
        

        UiHeroPieces.ins.BringIn();
      
        UiSuperBlind.ins.BringIn(gameObject);
        yield return new WaitForSecondsRealtime(0.5f);
        // Unlike step 5, this uses whichever item GetItem_First returns, read after the list has
        // had half a second to open.
        UiItemHeros uiItem = UiHeroPieces.ins.GetItem_First();
        UiHeroPieces.ins.ScrollTo(uiItem);
        // One frame passes so ScrollTo is applied before the item's position is used for the mask.
        yield return null;

        UiSuperBlind.ins.DissMiss(gameObject);
        UiTutorial.ins.ShowMaskPoint(uiItem.transform.position , 600);
        UiTutorial.ins.WaitClickMaskPoint(uiItem.transform.position, 500, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(()=>UiTutorial.ins.touchedMaskPoint );
        UiTutorial.ins.HideShowMaskPoint();

        // The hero id comes from the item the player tapped, so both detail panels show that same
        // hero.
        int targetHeroId = uiItem.infoHero.id;
        UiHeroPieces.ins.Tutorial_SelectHero(targetHeroId);
        UiHeroDetail.ins.SetHero(targetHeroId);
        UiHeroDetail.ins.BringIn();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20133));
        yield return new WaitUntil(()=> UiTutorial.ins.canNext );
        UiTutorial.ins.HideText();
        // The position is looked up by name in TutorialTarget's static registry; Get throws if no
        // "gradeup-group" target is registered.
        Vector3 tutoGradeUpPos = TutorialTarget.Get("gradeup-group").position;
        UiTutorial.ins.ShowMaskPoint(tutoGradeUpPos, 800);
        UiTutorial.ins.WaitClickMaskPoint(tutoGradeUpPos, 700, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(()=>UiTutorial.ins.touchedMaskPoint );
        UiTutorial.ins.HideShowMaskPoint();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20134));
        yield return new WaitUntil(()=> UiTutorial.ins.canNext );
        UiTutorial.ins.HideText();

        UiTutorial.ins.HideBlind();
        yield return new WaitUntil(()=>UiTutorial.ins.blindClosed );
        UiTutorial.ins.DissMiss();
        GameSpeed.ins.Resume(gameObject);

        // Both locks are released only after the UI is dismissed and the game has resumed.
        GameLock.ins.lock_uiGradeUp.UnLockBy(this);
        GameLock.ins.lockStartTutorial.UnLockBy(this);
        DestroyImmediate(this);
    }
}

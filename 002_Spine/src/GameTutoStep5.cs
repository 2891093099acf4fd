/*
 * Runs a one-time tutorial on star upgrades, triggered by the first acquired hero for which
 * CanUpgradeStar reports success. Play locks the star-up UI and subscribes to the hero-acquired
 * event. The handler unsubscribes and starts the coroutine with that hero's id. The coroutine
 * marks step 5 complete, waits until tutorials may play, pauses the game and guides the player
 * through the hero list to that hero's star-up button. It then performs the upgrade, resumes the
 * game and removes itself.
 */
using System.Collections;
using UnityEngine;

public class GameTutoStep5 : MonoBehaviour
{
    /// <summary>
    /// Guards against a double subscription and lets OnDestroy unsubscribe only when a handler is
    /// attached.
    /// </summary>
    bool mActiveEvent;

    public void Play()
    {
        GameLock.ins.lock_uiHeroStarUp.LockBy(this);
        AddEvent();
    }

    void AddEvent()
    {
        if(!mActiveEvent)
        {
            mActiveEvent = true;
            IxvedexHero.ins.onGetHero += OnGetHero;
        }
    }

    void RemoveEvent()
    {
        if(mActiveEvent)
        {
            mActiveEvent = false;
            if(IxvedexHero.ins != null)
            {
                IxvedexHero.ins.onGetHero -= OnGetHero;
            }
        }
    }

    void OnDestroy()
    {
        RemoveEvent();
    }

    void OnGetHero(int id)
    {
        // Only the id just acquired is checked, so the tutorial targets that specific hero rather
        // than any upgradable one.
        if(IxvedexHero.CanUpgradeStar(id).isSuccess)
        {
            RemoveEvent();
            StartCoroutine(PlayTutorial(id));
        }
    }

    IEnumerator PlayTutorial(int targetHeroId)
    {
        GameTutorial.ins.CompleteTutorialStep(5);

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

        UiTutorial.ins.SetText(DicMsg.ToMsg(20129));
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
        // The blind covers the list while it opens and scrolls. It is dismissed only after the
        // target item has been scrolled to.
        UiSuperBlind.ins.BringIn(gameObject);
        yield return new WaitForSecondsRealtime(0.5f);

        UiItemHeros uiItem = UiHeroPieces.ins.GetItem(targetHeroId);
        UiHeroPieces.ins.ScrollTo(uiItem);
        // Waiting one frame lets ScrollTo take effect, so the item's position is read at its
        // scrolled place for the mask.
        yield return null;


        UiSuperBlind.ins.DissMiss(gameObject);

        UiTutorial.ins.ShowMaskPoint(uiItem.transform.position , 600);
        UiTutorial.ins.WaitClickMaskPoint(uiItem.transform.position, 500, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(()=>UiTutorial.ins.touchedMaskPoint );
        UiTutorial.ins.HideShowMaskPoint();
        

        UiHeroPieces.ins.Tutorial_SelectHero(targetHeroId);
        UiHeroDetail.ins.SetHero(targetHeroId);
        UiHeroDetail.ins.BringIn();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20130));
        yield return new WaitUntil(()=> UiTutorial.ins.canNext );
        UiTutorial.ins.HideText();
        Vector3 positionStarUp = UiHeroDetail.ins.tutoPosition_BtnStarUp.position;
        UiTutorial.ins.ShowMaskPoint(positionStarUp, 600);
        UiTutorial.ins.WaitClickMaskPoint(positionStarUp, 500, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(()=>UiTutorial.ins.touchedMaskPoint );
        UiTutorial.ins.HideShowMaskPoint();
        UiTutorial.ins.HideBlind();
        yield return new WaitUntil(()=>UiTutorial.ins.blindClosed );
        UiTutorial.ins.DissMiss();
        // The star-up lock is released after the blind has closed and immediately before the
        // upgrade is performed.
        GameLock.ins.lock_uiHeroStarUp.UnLockBy(this);

        // The upgrade is triggered from code for the selected hero; the tap on the masked button
        // only advanced the tutorial.
        UiHeroDetail.ins.BtnUpgradeStarByTurorial();

        GameSpeed.ins.Resume(gameObject);
        GameLock.ins.lockStartTutorial.UnLockBy(this);
        DestroyImmediate(this);
    }
}

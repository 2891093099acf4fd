/*
 * Runs a one-time guided tutorial once the player owns at least six heroes. Play locks hero
 * placement and subscribes to the hero-acquired event. Each acquisition rechecks the owned count,
 * and at the threshold the handler unsubscribes and starts the coroutine. The coroutine marks step
 * 4 complete, waits until tutorials may play and pauses the game. It then walks the player through
 * opening the hero list, picking a placeable hero and pressing its place button, and finally
 * resumes the game and removes this component.
 */
using System.Collections;
using UnityEngine;

public class GameTutoStep4 : MonoBehaviour
{
    /// <summary>
    /// True while OnGetHero is subscribed. AddEvent therefore never adds a second handler, and
    /// RemoveEvent or OnDestroy unsubscribes at most once.
    /// </summary>
    bool mActiveEvent;

    public void Play()
    {
        // Placement stays locked by this component until the player taps the place button inside
        // the tutorial.
        GameLock.ins.lockPlaceHero.LockBy(this);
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
            // The singleton may already be gone when OnDestroy runs during teardown, so it is
            // checked before unsubscribing.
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
        int ownCount = DataManager.ins.OpenedHeroCount();
        // For example, acquiring a fifth hero keeps the subscription. Acquiring a sixth (count 6)
        // triggers the tutorial.
        if(ownCount >= 6)
        {
            // Unsubscribing before starting the coroutine keeps later hero acquisitions from
            // starting a second run.
            RemoveEvent();
            StartCoroutine(PlayTutorial());
        }
    }

    IEnumerator PlayTutorial()
    {
        GameTutorial.ins.CompleteTutorialStep(4);

        // Polls every half second of scaled time until the tutorial system allows playback.
        while(!GameTutorial.ins.CanIplayTutorial())
        {
            yield return new WaitForSeconds(0.5f);
        }

        GameLock.ins.lockStartTutorial.LockBy(this);
        // The waits after the game is stopped use WaitForSecondsRealtime, which counts regardless
        // of Time.timeScale.
        GameSpeed.ins.Stop(gameObject);
        UiSuperBlind.ins.BringIn(gameObject);
        yield return new WaitForSecondsRealtime(0.5f);
        UiSuperBlind.ins.DissMiss(gameObject);

        UiTutorial.ins.BringIn();
        UiTutorial.ins.ShowBlind();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20124));
        // Each WaitUntil re-checks the UiTutorial flag every frame, so the sequence advances only
        // when the player moves on.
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
        UiSuperBlind.ins.DissMiss(gameObject);

        // The item is read once and reused both for the mask position and for the hero id in the
        // later panels.
        UiItemHeros placeAbleUiItem = UiHeroPieces.ins.GetItemPlaceAble();
        UiTutorial.ins.ShowMaskPoint(placeAbleUiItem.transform.position, 700);
        UiTutorial.ins.WaitClickMaskPoint(placeAbleUiItem.transform.position, 600, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(()=>UiTutorial.ins.touchedMaskPoint );
        UiTutorial.ins.HideShowMaskPoint();

        UiHeroPieces.ins.Tutorial_SelectHero(placeAbleUiItem.infoHero.id);
        UiHeroDetail.ins.SetHero(placeAbleUiItem.infoHero.id);
        UiHeroDetail.ins.BringIn();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20126));
        yield return new WaitUntil(()=> UiTutorial.ins.canNext );
        UiTutorial.ins.HideText();
        Vector3 pointPlaceBtn = UiHeroDetail.ins.tutoPosition_BtnPlace.position;
        UiTutorial.ins.ShowMaskPoint(pointPlaceBtn, 800);
        UiTutorial.ins.WaitClickMaskPoint(pointPlaceBtn, 600, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(()=>UiTutorial.ins.touchedMaskPoint );
        // Placement is unlocked only after the player taps the place button, just before the
        // placement panel opens.
        GameLock.ins.lockPlaceHero.UnLockBy(this);
        UiHeroPieces.ins.DissMiss();

        UiHeroDetail_Place.ins.SetHero(placeAbleUiItem.infoHero.id);
        UiHeroDetail_Place.ins.BringIn();
        UiTutorial.ins.HideShowMaskPoint();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20127));
        yield return new WaitUntil(()=> UiTutorial.ins.canNext );

        UiTutorial.ins.SetText(DicMsg.ToMsg(20128));
        yield return new WaitUntil(()=> UiTutorial.ins.canNext );
        UiTutorial.ins.HideText();

        // The tutorial UI is dismissed only once the blind reports closed. After that the game
        // resumes, the tutorial lock is released, and the component destroys itself so it cannot
        // run again.
        UiTutorial.ins.HideBlind();
        yield return new WaitUntil(()=>UiTutorial.ins.blindClosed );
        UiTutorial.ins.DissMiss();
        GameSpeed.ins.Resume(gameObject);
        UiHeroDetail_Place.ins.DissMiss();
        GameLock.ins.lockStartTutorial.UnLockBy(this);
        DestroyImmediate(this);
    }
}

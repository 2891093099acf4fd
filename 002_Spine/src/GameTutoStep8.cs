/*
 * Runs a one-time tutorial for the UiGaeBal panel. Play locks the panel and shows its lock
 * overlay, which stay on until the first stage start at stage 3 or later. The coroutine then waits
 * until tutorials may play, takes the tutorial lock, marks step 8 complete and unlocks the panel.
 * It points the player first at the panel's upgrade button, which it presses for them, and then at
 * the gold label.
 */
using System.Collections;
using UnityEngine;

public class GameTutoStep8 : MonoBehaviour
{
    bool mActiveEvent;

    public void Play()
    {
        GameLock.ins.lock_gaebal.LockBy(this);
        UiGaeBal.ins.isLock.SetActive(true);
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
        // Stages 1 and 2 are ignored. The check repeats on every stage start until the stage is 3
        // or more.
        if(DataManager.ins.stage >= 3)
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
        while(!GameTutorial.ins.CanIplayTutorial())
        {
            yield return new WaitForSeconds(0.5f);
        }

        GameLock.ins.lockStartTutorial.LockBy(this);
        // Unlike steps 4 to 7, the step is marked complete only after tutorials are allowed and
        // the tutorial lock is held.
        GameTutorial.ins.CompleteTutorialStep(8);
        GameSpeed.ins.Stop(gameObject);
        UiGaeBal.ins.isLock.SetActive(false);
        UiGaeBal.ins.UpdateDisplay();
        GameLock.ins.lock_gaebal.UnLockBy(this);



        UiTutorial.ins.BringIn();
        UiTutorial.ins.ShowBlind();


        UiTutorial.ins.SetText(DicMsg.ToMsg(20182));
        Vector3 _gaebalPoint = UiGaeBal.ins.btnUpgrade.position;
        UiTutorial.ins.ShowMaskPoint(_gaebalPoint, 600);
        UiTutorial.ins.WaitClickMaskPoint(_gaebalPoint, 400, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(()=>UiTutorial.ins.touchedMaskPoint );
        // The tap on the mask only advances the tutorial; the upgrade itself is invoked here from
        // code.
        UiGaeBal.ins.BtnUpgrade();



        UiTutorial.ins.SetText(DicMsg.ToMsg(20183));
        Vector3 _goldPoint = UiGaeBal.ins.lbGold.transform.position;
        UiTutorial.ins.ShowMaskPoint(_goldPoint, 600);
        UiTutorial.ins.WaitClickMaskPoint(_goldPoint, 400, UiTutorial.eTouchMode.ONE);

        // Either tapping the gold label or advancing the text ends this part.
        yield return new WaitUntil(()=>UiTutorial.ins.touchedMaskPoint || UiTutorial.ins.canNext );
        UiTutorial.ins.HideText();
        UiTutorial.ins.HideShowMaskPoint();

        UiTutorial.ins.HideBlind();
        UiTutorial.ins.DissMiss();

        GameSpeed.ins.Resume(gameObject);
        GameLock.ins.lockStartTutorial.UnLockBy(this);
        DestroyImmediate(this);
        yield break;
    }
}

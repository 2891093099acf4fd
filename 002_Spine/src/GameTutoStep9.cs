/*
 * Runs a one-time tutorial for the rebirth button. Play locks rebirth and shows its lock overlay.
 * The first stage start on a stage that IxvedexStage.IsLoopStage accepts triggers the coroutine.
 * The coroutine waits until tutorials may play, clears the overlay, pauses the game and masks the
 * rebirth button. After the tap it invokes the button's click handler, resumes the game and marks
 * step 9 complete at the very end.
 */
using System.Collections;
using UnityEngine;

public class GameTutoStep9 : MonoBehaviour
{
    bool mActiveEvent;

    public void Play()
    {
        GameLock.ins.lock_rebirth.LockBy(this);
        UiBtnRebirth.ins.isLock.SetActive(true);
        AddEvent();
    }

    void AddEvent()
    {
        if(!mActiveEvent)
        {
            mActiveEvent = true;
            // Despite the handler's name, it is bound to the stage-start event, so the check runs
            // once per stage start.
            GameEvent.ins.onStage_Start += OnRebirthPossible;
        }
    }

    void RemoveEvent()
    {
        if(mActiveEvent)
        {
            mActiveEvent = false;
            if(GameEvent.ins != null)
            {
                GameEvent.ins.onStage_Start -= OnRebirthPossible;
            }
        }
    }

    void OnRebirthPossible()
    {
        if(IxvedexStage.IsLoopStage(DataManager.ins.stage))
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
        UiBtnRebirth.ins.isLock.SetActive(false);
        GameSpeed.ins.Stop(gameObject);



        UiTutorial.ins.BringIn();
        UiTutorial.ins.ShowBlind();


        UiTutorial.ins.SetText(DicMsg.ToMsg(20184));
        Vector3 _autoSkillPoint = UiBtnRebirth.ins.transform.position;
        UiTutorial.ins.ShowMaskPoint(_autoSkillPoint, 600);
        UiTutorial.ins.WaitClickMaskPoint(_autoSkillPoint, 400, UiTutorial.eTouchMode.ONE);

        // The rebirth lock is released before waiting for the tap, so it is already open when
        // OnClick runs below.
        GameLock.ins.lock_rebirth.UnLockBy(this);
        yield return new WaitUntil(()=>UiTutorial.ins.touchedMaskPoint );
        UiBtnRebirth.ins.GetComponent<UiBtn>().OnClick();
        UiTutorial.ins.HideText();
        UiTutorial.ins.HideShowMaskPoint();

        UiTutorial.ins.HideBlind();
        UiTutorial.ins.DissMiss();

        GameSpeed.ins.Resume(gameObject);
        // Step 9 is marked complete only after the whole sequence, unlike steps 4 to 7, which mark
        // it before waiting.
        GameTutorial.ins.CompleteTutorialStep(9);
        GameLock.ins.lockStartTutorial.UnLockBy(this);
        DestroyImmediate(this);
    }
}

/*
 * Teaches the ranking screen after at least three rebirths. Play locks ranking and shows the
 * button's lock overlay. The first stage start with rebirthCount at 3 or more runs PlayTutorial,
 * which stops the game and guides taps to the ranking button, its normal and best tabs and its
 * close button. It then resumes the game, releases lockStartTutorial and removes itself.
 */
using System.Collections;
using UnityEngine;

public class GameTutoStep10 : MonoBehaviour
{
    /// <summary>
    /// Prevents the onStage_Start handler from being added or removed twice.
    /// </summary>
    private bool mActiveEvent;

    public void Play()
    {
        GameLock.ins.lock_ranking.LockBy(this);
        UiBtnRanking.ins.isLock.SetActive(true);
        AddEvent();
    }

    void AddEvent()
    {
        if (mActiveEvent == false)
        {
            mActiveEvent = true;
            GameEvent.ins.onStage_Start += OnRank;
        }
    }

    void RemoveEvent()
    {
        if (mActiveEvent == true)
        {
            mActiveEvent = false;
            if (GameEvent.ins != null)
                GameEvent.ins.onStage_Start -= OnRank;
        }
    }

    void OnRank()
    {
        // Example: with rebirthCount 2 the handler stays subscribed for the next stage start; at 3
        // it unsubscribes and starts the routine.
        if (DataManager.ins.rebirthCount >= 3)
        {
            RemoveEvent();
            StartCoroutine(PlayTutorial());
        }
    }


    /// <summary>
    /// Unsubscribes if the component is destroyed before the tutorial fires.
    /// </summary>
    void OnDestroy()
    {
        RemoveEvent();
    }

    IEnumerator PlayTutorial()
    {
        while (GameTutorial.ins.CanIplayTutorial() == false)
            yield return new WaitForSeconds(.5f);

        //-------------------------------------------------

        GameLock.ins.lockStartTutorial.LockBy(this);
        // Marked complete in the same frame that the start check passes and lockStartTutorial is
        // taken.
        GameTutorial.ins.CompleteTutorialStep(10);

        UiBtnRanking.ins.isLock.SetActive(false);

        GameSpeed.ins.Stop(gameObject);

        UiTutorial.ins.BringIn();
        UiTutorial.ins.ShowBlind();
        UiTutorial.ins.SetText(DicMsg.ToMsg(20185));

        Vector3 _btnPoint = UiBtnRanking.ins.transform.position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 300);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400, UiTutorial.eTouchMode.ONE);
        // The ranking lock is lifted just before the wait so the masked button can work; the
        // button's OnClick is then invoked in code after the tap.
        GameLock.ins.lock_ranking.UnLockBy(this);
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        UiBtnRanking.ins.GetComponent<UiBtn>().OnClick();


        UiTutorial.ins.SetText(DicMsg.ToMsg(20197));
        _btnPoint = UiRanking.ins.mBody.Find("Top/Group/BtnNormal").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400, UiTutorial.eTouchMode.ONE);
        // The tab is switched in code before the wait, which ends on either canNext or a tap on
        // the masked tab.
        UiRanking.ins.BtnNormalRanking();
        yield return new WaitUntil(() => UiTutorial.ins.canNext || UiTutorial.ins.touchedMaskPoint);

        UiTutorial.ins.SetText(DicMsg.ToMsg(20198));
        _btnPoint = UiRanking.ins.mBody.Find("Top/Group/BtnBest").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400, UiTutorial.eTouchMode.ONE);
        UiRanking.ins.BtnBestRanking();
        yield return new WaitUntil(() => UiTutorial.ins.canNext || UiTutorial.ins.touchedMaskPoint);

        UiTutorial.ins.HideText();
        _btnPoint = UiRanking.ins.mBody.Find("Top/BtnClose").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        UiRanking.ins.BtnClose();

        UiTutorial.ins.HideShowMaskPoint();
        UiTutorial.ins.SetText(DicMsg.ToMsg(20200));
        yield return new WaitUntil(() => UiTutorial.ins.canNext);

        UiTutorial.ins.HideText();
        UiTutorial.ins.HideShowMaskPoint();
        UiTutorial.ins.HideBlind();
        UiTutorial.ins.DissMiss();

        GameSpeed.ins.Resume(gameObject);

        GameLock.ins.lockStartTutorial.UnLockBy(this);
        DestroyImmediate(this);
    }
}

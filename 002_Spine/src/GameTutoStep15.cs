/*
 * Introduces the achievements window once the player has at least two rebirths and is at stage 2
 * or later. Play shows the achieve button's lock overlay and subscribes OnAchieve to stage start.
 * The first qualifying stage start unsubscribes and starts the coroutine. The coroutine waits for
 * tutorial permission, clicks the menu sort button if present, pauses the game and hides the
 * overlay. It then guides a tap on the button, a tap on "BtnClose (1)" and a tap on "BtnClose",
 * and closes the window before resuming.
 */
using System.Collections;
using UnityEngine;

public class GameTutoStep15 : MonoBehaviour
{
    public void Play()
    {
        UiBtnAchieve.ins.isLock.SetActive(true);
        AddEvent();
    }

    bool mActiveEvent;
    void AddEvent()
    {
        if (mActiveEvent == false)
        {
            mActiveEvent = true;
            GameEvent.ins.onStage_Start += OnAchieve;
        }
    }

    void RemoveEvent()
    {
        if (mActiveEvent)
        {
            mActiveEvent = false;
            if (GameEvent.ins != null)
            {
                GameEvent.ins.onStage_Start -= OnAchieve;
            }
        }
    }

    void OnAchieve()
    {
        // Example: rebirthCount 2 at stage 1 waits, and a later stage start at stage 2 or higher
        // launches the tutorial. Both conditions are checked at every stage start until they hold.
        if (DataManager.ins.rebirthCount >= 2 && DataManager.ins.stage >= 2)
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
        while (!GameTutorial.ins.CanIplayTutorial())
        {
            yield return new WaitForSeconds(0.5f);
        }
        if (UiBtn_MenuSort.ins != null)
        {
            UiBtn_MenuSort.ins.BtnImmeOnClick();
        }
        GameLock.ins.lockStartTutorial.LockBy(this);
        GameTutorial.ins.CompleteTutorialStep(15);
        GameSpeed.ins.Stop(gameObject);
        UiBtnAchieve.ins.isLock.SetActive(false);

        UiTutorial.ins.BringIn();
        UiTutorial.ins.ShowBlind();
        UiTutorial.ins.SetText(DicMsg.ToMsg(20190));
        // Unlike the relic and quest steps, the highlight uses the button's own transform rather
        // than its lock overlay.
        Vector3 _btnPoint = UiBtnAchieve.ins.transform.position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600f);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);

        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        // The window is opened through the static In_BringIn, while the steps below reach it
        // through ins and its mBody.
        UiAchievements.In_BringIn();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20193));
        _btnPoint = UiAchievements.ins.mBody.Find("BtnClose (1)").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600f);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);

        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        // Text is cleared before the final close tap, so the last prompt is the mask alone.
        UiTutorial.ins.HideText();

        _btnPoint = UiAchievements.ins.mBody.Find("BtnClose").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600f);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);

        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        UiAchievements.ins.BtnClose();

        UiTutorial.ins.HideText();
        UiTutorial.ins.HideShowMaskPoint();
        UiTutorial.ins.HideBlind();
        UiTutorial.ins.DissMiss();
        GameSpeed.ins.Resume(gameObject);
        GameLock.ins.lockStartTutorial.UnLockBy(this);

        DestroyImmediate(this);
    }


}

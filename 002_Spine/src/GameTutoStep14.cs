/*
 * Introduces the quest window after two rebirths, through a stage-start subscription that fires
 * once. Play shows the quest button's lock overlay and subscribes OnQuest. When the threshold
 * holds, the handler unsubscribes and the coroutine waits for tutorial permission, then pauses the
 * game and hides the overlay. It then asks for three taps in order: the quest button, which opens
 * the window, then the child named "BtnClose (1)", then "BtnClose", after which the window is
 * closed.
 */
using System.Collections;
using UnityEngine;

public class GameTutoStep14 : MonoBehaviour
{
    public void Play()
    {
        UiBtnQuest.ins.isLock.SetActive(true);
        AddEvent();
    }

    bool mActiveEvent;
    void AddEvent()
    {
        if (mActiveEvent == false)
        {
            mActiveEvent = true;
            GameEvent.ins.onStage_Start += OnQuest;
        }
    }

    void RemoveEvent()
    {
        if (mActiveEvent)
        {
            mActiveEvent = false;
            if (GameEvent.ins != null)
            {
                GameEvent.ins.onStage_Start -= OnQuest;
            }
        }
    }

    void OnQuest()
    {
        // Example: rebirthCount 1 keeps the subscription, and the first stage start with
        // rebirthCount 2 or more launches the tutorial.
        if (DataManager.ins.rebirthCount >= 2)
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
        GameTutorial.ins.CompleteTutorialStep(14);
        GameSpeed.ins.Stop(gameObject);
        UiBtnQuest.ins.isLock.SetActive(false);

        UiTutorial.ins.BringIn();
        UiTutorial.ins.ShowBlind();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20189));
        Vector3 _btnPoint = UiBtnQuest.ins.isLock.transform.position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600f);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);

        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        UiQuest.ins.BringIn();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20193));
        // Transform.Find resolves this path under the quest body; if the child is missing it
        // returns null and reading position throws.
        _btnPoint = UiQuest.ins.body.Find("Btns/BtnClose (1)").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600f);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);

        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        // Text is hidden before the last tap, so only the mask marks the final close button.
        UiTutorial.ins.HideText();

        _btnPoint = UiQuest.ins.body.Find("Btns/BtnClose").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600f);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);

        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        // The window is closed by calling BtnClose directly once the tap is registered.
        UiQuest.ins.BtnClose();

        UiTutorial.ins.HideText();
        UiTutorial.ins.HideShowMaskPoint();
        UiTutorial.ins.HideBlind();
        UiTutorial.ins.DissMiss();
        GameSpeed.ins.Resume(gameObject);
        GameLock.ins.lockStartTutorial.UnLockBy(this);

        DestroyImmediate(this);
    }


}

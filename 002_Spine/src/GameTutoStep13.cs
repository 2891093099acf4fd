/*
 * Unlocks the relic menu through a guided prompt once the player has at least four rebirths. Play
 * shows the relic button's lock overlay and subscribes OnRelic to stage start. The first stage
 * start that meets the threshold unsubscribes and starts the coroutine. After tutorial permission,
 * the coroutine clicks the menu sort button if that instance exists, pauses the game and hides the
 * lock overlay. It waits for a tap on the button, opens the relic window, then undoes the pause
 * and the tutorial lock.
 */
using System.Collections;
using UnityEngine;

public class GameTutoStep13 : MonoBehaviour
{
    public void Play()
    {
        UiBtnRelic.ins.isLock.SetActive(true);
        AddEvent();
    }

    bool mActiveEvent;
    void AddEvent()
    {
        if (mActiveEvent == false)
        {
            mActiveEvent = true;
            GameEvent.ins.onStage_Start += OnRelic;
        }
    }

    void RemoveEvent()
    {
        if (mActiveEvent)
        {
            mActiveEvent = false;
            if (GameEvent.ins != null)
            {
                GameEvent.ins.onStage_Start -= OnRelic;
            }
        }
    }

    void OnRelic()
    {
        if (DataManager.ins.rebirthCount >= 4)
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
        // Polls every half second, and only once this passes are any locks taken or the game
        // paused.
        while (!GameTutorial.ins.CanIplayTutorial())
        {
            yield return new WaitForSeconds(0.5f);
        }
        if (UiBtn_MenuSort.ins != null)
        {
            UiBtn_MenuSort.ins.BtnImmeOnClick();
        }
        GameLock.ins.lockStartTutorial.LockBy(this);
        GameTutorial.ins.CompleteTutorialStep(13);
        GameSpeed.ins.Stop(gameObject);
        UiBtnRelic.ins.isLock.SetActive(false);

        UiTutorial.ins.BringIn();
        UiTutorial.ins.ShowBlind();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20188));
        // The highlight position comes from the lock overlay that was just deactivated; an
        // inactive object's transform still reports its position.
        Vector3 _btnPoint = UiBtnRelic.ins.isLock.transform.position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600f);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);

        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        UiRelic.ins.BringIn();
        
        UiTutorial.ins.HideText();
        UiTutorial.ins.HideShowMaskPoint();
        UiTutorial.ins.HideBlind();
        UiTutorial.ins.DissMiss();
        GameSpeed.ins.Resume(gameObject);
        GameLock.ins.lockStartTutorial.UnLockBy(this);

        DestroyImmediate(this);
    }


}

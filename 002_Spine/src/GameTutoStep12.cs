/*
 * Runs a one-time guided prompt that points at the leader face, started from the stage-start
 * event. Play locks ranking, shows the dungeon button's lock overlay and subscribes OnLeaderBuff.
 * At each stage start the handler checks the rebirth and stage counts; once both thresholds hold,
 * it unsubscribes and starts the coroutine. The coroutine waits for tutorial permission, pauses
 * the game and waits for a tap on the leader face. It then restores speed, releases both locks and
 * removes this component.
 */
using System.Collections;
using UnityEngine;

public class GameTutoStep12 : MonoBehaviour
{
    public void Play()
    {
        // Ranking stays locked by this component until this step finishes.
        GameLock.ins.lock_ranking.LockBy(this);
        UiBtnDungeon.ins.isLock.SetActive(true);

        AddEvent();
    }

    /// <summary>
    /// Tracks whether OnLeaderBuff is subscribed, so AddEvent and RemoveEvent never add or remove
    /// the handler twice.
    /// </summary>
    bool mActiveEvent;

    void AddEvent()
    {
        if (mActiveEvent == false)
        {
            mActiveEvent = true;
            GameEvent.ins.onStage_Start += OnLeaderBuff;
        }
    }

    void RemoveEvent()
    {
        if (mActiveEvent)
        {
            mActiveEvent = false;
            // The null check lets RemoveEvent run from OnDestroy even when the GameEvent singleton
            // no longer exists.
            if (GameEvent.ins != null)
            {
                GameEvent.ins.onStage_Start -= OnLeaderBuff;
            }
        }
    }


    void OnLeaderBuff()
    {
        // Example: rebirthCount 1 at stage 1 keeps waiting, and a later stage start at stage 2
        // fires. Unsubscribing first stops later stage starts from launching a second coroutine.
        if (DataManager.ins.rebirthCount >= 1 && DataManager.ins.stage >= 2)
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
        GameLock.ins.lockStartTutorial.LockBy(this);
        GameTutorial.ins.CompleteTutorialStep(12);
        GameSpeed.ins.Stop(gameObject);

        UiTutorial.ins.BringIn();
        UiTutorial.ins.ShowBlind();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20187));
        Vector3 _autoSkillPoint = UiLeaderFace.ins.transform.position;
        UiTutorial.ins.ShowMaskPoint(_autoSkillPoint, 600f);
        UiTutorial.ins.WaitClickMaskPoint(_autoSkillPoint, 400f);

        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);

        UiLeaderFace.ins.BtnOpenLeaderBonusGuide();
        
        UiTutorial.ins.HideText();
        UiTutorial.ins.HideShowMaskPoint();
        UiTutorial.ins.HideBlind();
        UiTutorial.ins.DissMiss();
        GameSpeed.ins.Resume(gameObject);
        GameLock.ins.lockStartTutorial.UnLockBy(this);
        GameLock.ins.lock_ranking.UnLockBy(this);

        // Removes only this component, not its GameObject; OnDestroy then finds the subscription
        // already cleared.
        DestroyImmediate(this);
    }


}

/*
 * Teaches the dungeon screen after a stage ends with at least three rebirths and stage 40 or
 * higher. Play locks the dungeon and shows its button's lock overlay, and OnDungeon waits for the
 * condition. PlayTutorial then stops the game and points at the dungeon button, then at parts of
 * the first dungeon entry in the grid, then at the close button. Finally it resumes the game,
 * releases lockStartTutorial and removes itself.
 */
using System.Collections;
using UnityEngine;

public class GameTutoStep11 : MonoBehaviour
{
    /// <summary>
    /// Guards the onStageEnd subscription against being added or removed twice.
    /// </summary>
    private bool mActiveEvent;

    public void Play()
    {
        GameLock.ins.lock_dungeon.LockBy(this);
        UiBtnDungeon.ins.isLock.SetActive(true);
        AddEvent();
    }

    void AddEvent()
    {
        if (mActiveEvent == false)
        {
            mActiveEvent = true;
            GameEvent.ins.onStageEnd += OnDungeon;
        }
    }

    void RemoveEvent()
    {
        if (mActiveEvent == true)
        {
            mActiveEvent = false;
            if (GameEvent.ins != null)
                GameEvent.ins.onStageEnd -= OnDungeon;
        }
    }

    /// <summary>
    /// The stage result is ignored. Example: rebirthCount 3 with stage 39 keeps waiting, while
    /// stage 40 starts the routine.
    /// </summary>
    void OnDungeon(eStageResult _result)
    {
        if (DataManager.ins.rebirthCount >= 3 && DataManager.ins.stage >= 40)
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

        // The menu-sort handler runs only when that instance exists. No yield lies between the
        // start check and taking lockStartTutorial.
        if (UiBtn_MenuSort.ins != null)
            UiBtn_MenuSort.ins.BtnImmeOnClick();

        //-------------------------------------------------

        GameLock.ins.lockStartTutorial.LockBy(this);
        GameTutorial.ins.CompleteTutorialStep(11);

        GameSpeed.ins.Stop(gameObject);

        UiBtnDungeon.ins.isLock.SetActive(false);

        UiTutorial.ins.BringIn();
        UiTutorial.ins.ShowBlind();
        UiTutorial.ins.SetText(DicMsg.ToMsg(20186));

        Vector3 _btnPoint = UiBtnDungeon.ins.transform.position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 300);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400, UiTutorial.eTouchMode.ONE);
        // The dungeon lock is lifted just before the wait so the masked button works; OnClick is
        // invoked in code after the tap.
        GameLock.ins.lock_dungeon.UnLockBy(this);
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        UiBtnDungeon.ins.GetComponent<UiBtn>().OnClick();


        UiTutorial.ins.SetText(DicMsg.ToMsg(20196));
        // Every point from here on is found under the grid's first child, so a first dungeon entry
        // must exist. The next three prompts arm no click and advance on canNext alone.
        _btnPoint = UiDungeon.ins.grid.GetChild(0).Find("Face").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600);
        yield return new WaitUntil(() => UiTutorial.ins.canNext);

        UiTutorial.ins.SetText(DicMsg.ToMsg(20194));
        _btnPoint = UiDungeon.ins.grid.GetChild(0).Find("Info/Relics").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600);
        yield return new WaitUntil(() => UiTutorial.ins.canNext);

        // This message is placed with a y offset of 230.
        UiTutorial.ins.SetText(DicMsg.ToMsg(20195), new Vector3(0, 230, 0));
        _btnPoint = UiDungeon.ins.grid.GetChild(0).Find("Info/lbTitle (1)").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600);
        yield return new WaitUntil(() => UiTutorial.ins.canNext);

        UiTutorial.ins.SetText(DicMsg.ToMsg(20210));
        _btnPoint = UiDungeon.ins.grid.GetChild(0).Find("Btn/Can_Head/CanInto/Sprite").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);

        UiTutorial.ins.SetText(DicMsg.ToMsg(20211));
        _btnPoint = UiDungeon.ins.grid.GetChild(0).Find("Btn/Can_Head/CanInto_Sub/Sprite").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);


        UiTutorial.ins.HideText();
        _btnPoint = UiInnerTopInfo.Ins.mBody.Find("Top/BtnClose").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400, UiTutorial.eTouchMode.ONE);
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        // The screen is closed in code via TryClose after the tap.
        UiInnerTopInfo.Ins.TryClose();


        UiTutorial.ins.HideText();
        UiTutorial.ins.HideShowMaskPoint();
        UiTutorial.ins.HideBlind();
        UiTutorial.ins.DissMiss();

        GameSpeed.ins.Resume(gameObject);

        GameLock.ins.lockStartTutorial.UnLockBy(this);
        DestroyImmediate(this);
    }
}

/*
 * Guides the expedition flow once the player has at least five rebirths. OnExpedition is
 * subscribed to stage start; when the threshold holds, it unsubscribes and runs a coroutine that
 * waits for tutorial permission, pauses the game and hides the expedition lock overlay. The
 * coroutine opens the expedition list and the info panel, then explains the description, time and
 * entry areas. It triggers the Can action, points at a hero slot, and closes the hero pieces view,
 * the info panel and the list in turn. Some waits accept either the mask tap or canNext, so those
 * prompts advance on whichever comes first.
 */
using System.Collections;
using UnityEngine;

public class GameTutoStep16 : MonoBehaviour
{
    public void Play()
    {
        UiBtnExpedition.ins.isLock.SetActive(true);
        AddEvent();
    }
    
    bool mActiveEvent;
    
    void AddEvent()
    {
        if (mActiveEvent == false)
        {
            mActiveEvent = true;
            GameEvent.ins.onStage_Start += OnExpedition;
        }
    }
    
    void RemoveEvent()
    {
        if (mActiveEvent)
        {
            mActiveEvent = false;
            if (GameEvent.ins != null)
            {
                GameEvent.ins.onStage_Start -= OnExpedition;
            }
        }
    }
    
    void OnExpedition()
    {
        // Example: rebirthCount 4 keeps waiting, and the first stage start with 5 or more launches
        // the tutorial.
        if (DataManager.ins.rebirthCount >= 5)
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
        GameTutorial.ins.CompleteTutorialStep(16);
        GameSpeed.ins.Stop(gameObject);
        UiBtnExpedition.ins.isLock.SetActive(false);
        
        UiTutorial.ins.BringIn();
        UiTutorial.ins.ShowBlind();
        
        UiTutorial.ins.SetText(DicMsg.ToMsg(20202));
        Vector3 _btnPoint = UiBtnExpedition.ins.transform.position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600f);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);

        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        UiExpedition.ins.BringIn();

        UiTutorial.ins.SetText(DicMsg.ToMsg(20203));
        // Highlights the first child of the list grid, read only after the list window has been
        // brought in.
        _btnPoint = UiExpedition.ins.grid.GetChild(0).position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600f);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);
        
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        UiExpeditionInfo.ins.BringIn(1);

        UiTutorial.ins.SetText(DicMsg.ToMsg(20207));
        _btnPoint = UiExpeditionInfo.ins.body.transform.Find("Desc/Label").position;
        // The Vector2 form gives a rectangular highlight, 2400 by 300 here, instead of the
        // single-size form used for buttons.
        UiTutorial.ins.ShowMaskPoint(_btnPoint, new Vector2(2400f, 300f));
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);
        
        // Either flag advances, so these explanatory pages move on without a tap on the
        // highlighted area.
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint || UiTutorial.ins.canNext);
        UiTutorial.ins.SetText(DicMsg.ToMsg(20204));
        _btnPoint = UiExpeditionInfo.ins.lbTime.transform.position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, new Vector2(900f, 200f));
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);

        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint || UiTutorial.ins.canNext);
        UiTutorial.ins.SetText(DicMsg.ToMsg(20205));
        _btnPoint = UiExpeditionInfo.ins.canInto.transform.position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, new Vector2(600f, 200f));
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);
        
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        // After the entry tap, the Can action is invoked directly and the mask is removed, so the
        // next page waits on canNext alone.
        UiExpeditionInfo.ins.onClick(ExpeditionType.Can);
        UiTutorial.ins.SetText(DicMsg.ToMsg(20206));
        UiTutorial.ins.HideShowMaskPoint();
        yield return new WaitUntil(() => UiTutorial.ins.canNext);

        UiTutorial.ins.SetText(DicMsg.ToMsg(20208));
        // Indexes the second hero slot, so mItems must hold at least two entries.
        _btnPoint = UiHeroSelectedBox.ins.mItems[1].transform.position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600f);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);

        yield return new WaitUntil(() => UiTutorial.ins.canNext || UiTutorial.ins.touchedMaskPoint);
        UiTutorial.ins.HideText();
        // The blind is shown again before the close sequence that follows.
        UiTutorial.ins.ShowBlind();
        // The same top-bar close path is highlighted twice: this tap dismisses the hero pieces
        // view, and the later one closes the expedition list.
        _btnPoint = UiInnerTopInfo.Ins.transform.Find("Body/Top/BtnClose").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600f);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);
        
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        UiHeroPieces.ins.DissMiss();

        // The info panel's own close button is looked up under its transform, not through its body
        // field.
        _btnPoint = UiExpeditionInfo.ins.transform.Find("Body/BtnClose").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600f);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);
        
        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        UiExpeditionInfo.ins.BtnClose();
        
        _btnPoint = UiInnerTopInfo.Ins.transform.Find("Body/Top/BtnClose").position;
        UiTutorial.ins.ShowMaskPoint(_btnPoint, 600f);
        UiTutorial.ins.WaitClickMaskPoint(_btnPoint, 400f);

        yield return new WaitUntil(() => UiTutorial.ins.touchedMaskPoint);
        UiExpedition.ins.BtnClose();
        UiTutorial.ins.HideText();
        UiTutorial.ins.HideShowMaskPoint();
        UiTutorial.ins.HideBlind();
        UiTutorial.ins.DissMiss();
        GameSpeed.ins.Resume(gameObject);
        GameLock.ins.lockStartTutorial.UnLockBy(this);

        // Removes only this component; OnDestroy then finds the stage-start subscription already
        // cleared.
        DestroyImmediate(this);
    }
    
    
}

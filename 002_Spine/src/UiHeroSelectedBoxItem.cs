/*
 * Handles one slot of the hero selection box: it holds the chosen hero id and a lock flag that is
 * mirrored to the component on its "Body" child. Tapping an open slot empties it. Tapping a locked
 * slot offers a paid unlock for the current expedition, then recomputes the box's unlock count and
 * redraws every slot.
 */
using UnityEngine;

public class UiHeroSelectedBoxItem : MonoBehaviour
{
    bool _isLock;

    public int selectedHero { get; private set; }
    public bool isLock
    {
        get { return _isLock; }
        set
        {
            _isLock = value;

            // Looks up the "Body" child on every assignment, so that child must carry
            // AntHeroSelectedBoxItem.
            AntHeroSelectedBoxItem ant = transform.Find("Body").GetComponent<AntHeroSelectedBoxItem>();
            ant.isLock = value;
        }
    }
    public void SetHero(int _heroId)
    {
        selectedHero = _heroId;
    }

    public void UpdateDisplay()
    {
        PUtil.UpdateDisplayAll(transform, selectedHero);
    }

    public void BtnHit()
    {
        if (isLock == false)
        {
            SetHero(0);
            UpdateDisplay();
        }
        else
        {
            Unlock_Ask();
        }
    }

    /// <summary>
    /// The prompt shows the rebirth count at which the next slot opens for free; the jewel cost 50
    /// and the question text are format arguments to the combined message.
    /// </summary>
    public void Unlock_Ask()
    {
        int ntna = ExpeditionManager.ins.GetNextUnlockRebirth(UiExpeditionInfo.ins.index, DataManager.ins.rebirthCount);
        string msg = "";
        msg += $"다음 잠금 해제는 {ntna}환생입니다.\n";

        UiAsk.ins.SetInfo_YesNo(string.Format(msg + "지금 즉시 " + DicMsg.ToMsg(20398), 50, "잠금을 해제하시겠습니까?"));
        UiAsk.ins.BringIn((eAskResult _result) =>
        {
            switch (_result)
            {
                case eAskResult.Yes:
                    UnLock_Try();
                    break;
                case eAskResult.No:
                case eAskResult.Cancel:
                    break;
            }
        });
    }

    /// <summary>
    /// Below 50 jewels it only shows a notice. Otherwise it takes the jewels, records one more
    /// bought slot, and sets the count to the rebirth-based slots plus the bought ones, for example
    /// 3 + 1 = 4 open slots.
    /// </summary>
    void UnLock_Try()
    {
        if(DataManager.ins.jewel < 50)
        {
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20153));
            UiAsk.ins.BringIn(null);
            return;
        }
            
        DataManager.ins.MinusJewel(50);
        SaveManager.ins.Save();

        DataManager.ins.SetUnlockHeroBox(UiExpeditionInfo.ins.index);

        int tunlock = ExpeditionManager.ins.GetUnlockCount(UiExpeditionInfo.ins.index, DataManager.ins.rebirthCount);
        tunlock += DataManager.ins.GetUnlockHeroBox(UiExpeditionInfo.ins.index);

        UiHeroSelectedBox.ins.unlockCount = tunlock;

        UiHeroSelectedBox.ins.UpdateDisplay_AllItems();
    }
}

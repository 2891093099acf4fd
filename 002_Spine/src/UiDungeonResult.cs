/*
 * Reward choice panel for a dungeon sweep. BringIn stores the caller's callback and shows the
 * panel. The two buttons pass Normal or UseJem to that callback without closing anything, leaving
 * DissMiss to the caller. The back key and back blind call BtnClose, which only plays a click, so
 * they cannot dismiss the panel. Its display is filled for DungeonManager.currentDungeonId.
 */
using UnityEngine;

public class UiDungeonResult : MonoBehaviour
{
    public static UiDungeonResult ins { get; private set; }

    public enum ResultType { Null, Normal, UseJem }

    public UIPanel uiPanel;
    public Transform body;
    
    System.Action<ResultType> mOnSelect;






    void Awake()
    {
        ins = this;

        body.gameObject.SetActive(true);

        this.gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }



    public void BringIn(System.Action<ResultType> _onSelect)
    {
        this.gameObject.SetActive(true);

        mOnSelect = _onSelect;

        PUi.ins.PlayAudioUiOpen();
        PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);

        PUi.ins.BackBlindOn(this.transform, BtnClose);
        UpdateDisplay();
    }
    void BtnClose()
    {
        PUi.ins.PlayAudioClick();
    }

    public void BtnNormalGain()
    {
        if (mOnSelect != null)
        {
            mOnSelect(ResultType.Normal);
        }
    }

    public void BtnJemGain()
    {
        if (mOnSelect != null)
        {
            mOnSelect(ResultType.UseJem);
        }
    }

    public void DissMiss()
    {
        PUi.ins.BackBlindOff(this.transform);

        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackKeyOff(BtnClose);
        this.gameObject.SetActive(false);
    }

    public void UpdateDisplay()
    {
        PUtil.UpdateDisplayAll(transform, DungeonManager.currentDungeonId);
    }
}

/*
 * A lobby button for PvP that shows the ticket count and opens UiPvpReady only when at least one
 * ticket remains.
 */
using UnityEngine;


public class UiPvpBtn : MonoBehaviour
{
    public static UiPvpBtn ins { get; private set; }

    public UILabel lbPvpTicket;

    void Awake()
    {
        ins = this;

        // 컨텐츠 오픈 여부 설정
        if (GameSetting.isPvpContentsLock)
        {
            // When PvP is locked, the button hides itself in Awake.
            gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void UpdateDisplay()
    {
        lbPvpTicket.text = "x" + PvpData.pvpTicket;
    }

    public void BtnHit()
    {
        // Zero or negative tickets show the shortage message and stop there.
        if (PvpData.pvpTicket <= 0)
        {
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20387));     // 입장권이 부족합니다
            UiAsk.ins.BringIn(null);
            return;
        }

        UiPvpReady.ins.BringIn();
    }
}

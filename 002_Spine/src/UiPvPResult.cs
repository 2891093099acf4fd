/*
 * Shows the PvP match result panel, which is hidden in Awake and opened through the static ins
 * with BringIn. It fills itself from the static PvpData outcome and from UnitManager's survivor
 * checks. BringIn registers the back key at the panel depth, then UpdateDisplay refreshes every
 * unit card, the win message and the reward preview. BtnNext hands control to PvPScene.
 */
using UnityEngine;

public class UiPvPResult : MonoBehaviour {
    public static UiPvPResult ins { get; private set; }

    public Transform body;
    public UIPanel uiPanel;

    public Transform blue;
    public Transform red;
    public UILabel lbWinMent;
    public AntItem2 antItem2;

    /// <summary>
    /// Awake enables body but hides the root, so the panel starts closed with its content ready.
    /// ins is set only if the object is active when the scene loads, since Unity skips Awake on
    /// inactive objects.
    /// </summary>
    public void Awake() {
        ins = this;
        body.gameObject.SetActive( true );
        gameObject.SetActive( false );
    }

    private void OnDestroy() {
        if ( ins == this ) { ins = null; }
    }

    public void BringIn() {
        gameObject.SetActive( true );
        PUi.ins.PlayAudioUiOpen();
        PUi.ins.BackKeyOn( uiPanel.depth , BtnClose );
        UpdateDisplay();
    }

    private void BtnClose() {
    }

    void UpdateDisplay() {
        // Cards under blue are drawn as the player side and cards under red as the enemy side,
        // whatever order they sit in.
        AntPvp[] bluePvp = blue.GetComponentsInChildren<AntPvp>();
        foreach ( var item in bluePvp ) { item.UpdateDisplay( EUnitSide.Player ); }

        AntPvp[] redPvp = red.GetComponentsInChildren<AntPvp>();
        foreach ( var item in redPvp ) { item.UpdateDisplay( EUnitSide.Enemy ); }

        Update_WinMent();
        Update_Reward();
    }

    void Update_WinMent() {
        // A match the user ended shows no message. Otherwise the message id depends on the winner
        // and on whether all of the winner's units survived, and a match with no winner gets its
        // own id.
        if ( PvpData.isEndByUser ) {
            lbWinMent.text = string.Empty;
            return;
        }

        if ( PvpData.lastWinner == EUnitSide.Player ) {
            if ( UnitManager.ins.IsPlayerAllLive() ) {
                lbWinMent.text = DicMsg.ToMsg( 20380 );
            } else {
                lbWinMent.text = DicMsg.ToMsg( 20382 );
            }
        }else if(PvpData.lastWinner == EUnitSide.Enemy ) {
            if ( UnitManager.ins.IsEnemyAllLive() ) {
                lbWinMent.text = DicMsg.ToMsg( 20381 );
            } else {
                lbWinMent.text = DicMsg.ToMsg( 20383 );
            }
        }else {
            lbWinMent.text = DicMsg.ToMsg( 20385 );
        }
    }

    private void Update_Reward() {
        // The preview shows GradeUpStone with id 0: 20 for a player win, 10 for an enemy win and 4
        // when neither side won.
        if(PvpData.lastWinner == EUnitSide.Player ) {
            //등급업 승리
            antItem2.UpdateItem( ItemType.GradeUpStone , 0 , 20 );
        }else if(PvpData.lastWinner == EUnitSide.Enemy ) {
            //등급업 패배
            antItem2.UpdateItem( ItemType.GradeUpStone , 0 , 10 );
        }else {
            //등급업 사망 배틀타임아웃 
            antItem2.UpdateItem( ItemType.GradeUpStone , 0 , 4 );
        }
    }

    public void BtnNext() {
        PvPScene.ins.In_PvpResultSend();
    }
}

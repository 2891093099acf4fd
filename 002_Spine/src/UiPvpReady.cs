/*
 * Runs the PvP entry flow. BringIn opens hero selection, and the chosen heroes are stored in
 * PvpData before a matching request goes to the server. On success the opponent's data from the
 * response is copied into PvpData, one ticket is spent and the game moves into PvP. Cancelling the
 * selection or a failed match closes the panel, and lbMsg shows a message for each stage.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiPvpReady : MonoBehaviour {
    private void Awake() {
        ins = this;
        body.gameObject.SetActive( true );
        gameObject.SetActive( false );
    }

    private void OnDestroy() {
        if ( ins == this ) { ins = null; }
    }

    public static UiPvpReady ins { get; private set; }
    
    public UILabel lbMsg;
    public Transform body;
    public UIPanel uiPanel;
    public void BringIn() {
        gameObject.SetActive( true );
        PUi.ins.PlayAudioUiOpen();
        // The back key and the blind behind the panel are both bound to BtnDumi, which does
        // nothing, so neither one closes the panel while the flow runs.
        PUi.ins.BackKeyOn( uiPanel.depth, BtnDumi );
        PUi.ins.BackBlindOn( transform, BtnDumi, true );
        SetMsg( DicMsg.ToMsg( 20375 ) );
        ShowSelectUi();
    }

    private void DissMiss() {
        PUi.ins.BackBlindOff( transform, true );
        PUi.ins.BackKeyOff( BtnDumi );
        PUi.ins.PlayAudioUiClose();
        gameObject.SetActive( false );
    }

    private void BtnDumi() {
    }
    #region # 초기 화면 세팅
    
    private void SetMsg( string _msg ) {
        lbMsg.text = _msg;
    }

    private void ShowSelectUi() {
        // Hero select opens at position "0" in PvP mode and reports its result to
        // SelectHero_Result.
        UiHeroPieces.ins.SelectPosition( "0" );
        UiHeroPieces.ins.BringInForHeroSelect( SelectHero_Result , DogamType.SelectHero_Pvp );
    }

    private void SelectHero_Result( List<int> _onSelecteHero ) {
        // A null or empty selection is treated as a cancel, so the panel closes without contacting
        // the server.
        if ( _onSelecteHero == null || _onSelecteHero.Count == 0 ) {
            DissMiss();
            return;
        }

        SetMsg( DicMsg.ToMsg( 20376 ) );
        // Old PvP data is cleared before SettingPlayer writes this player's heroes and leader
        // level. In the other order the new values would be wiped.
        PvpData.ClearPvpData();
        In_Setting( _onSelecteHero );
    }

    #endregion

    #region # 게임 서버 통신 부분

    private void In_Setting( List<int> _onSelecteHero ) {
        SettingPlayer(_onSelecteHero);
        // The network icon stays up until In_Setting_Result hides it, on success or failure.
        UiNetworkIcon.ins.BringIn( DicMsg.ToMsg( 20322 ) );
        NetManager2.Get().Request_PvpMatching( In_Setting_Result );
    }

    private void SettingPlayer( List<int> _onSelecteHero ) {
        PvpData.myEquipHeros = _onSelecteHero;
        PvpData.SetMyLeaderLevel( DataManager.ins.leaderLevel );
    }

    /// <summary>
    /// Reads the static NetManager2.response_pvpMatching, so it is only valid after a successful
    /// matching callback. It also stores this player's point from the same response.
    /// </summary>
    private void SettingEnemy() {
        PvpData.SetEnemyNickName( NetManager2.response_pvpMatching.nickName );
        PvpData.SetEnemyLeader( NetManager2.response_pvpMatching.leader );
        PvpData.SetEnemyLeaderBuff( NetManager2.response_pvpMatching.leader_buff );
        PvpData.SetEnemyLeaderLevel( NetManager2.response_pvpMatching.leader_level );
        PvpData.SetEnemyEquipHeros( NetManager2.response_pvpMatching.heros );
        PvpData.SetEnemyStar( NetManager2.response_pvpMatching.star );
        PvpData.SetEnemyRating( NetManager2.response_pvpMatching.rating );
        PvpData.SetEnemySkillLevel( NetManager2.response_pvpMatching.star );
        PvpData.SetEnemyId( NetManager2.response_pvpMatching.id );
        PvpData.SetEnemyPoint( NetManager2.response_pvpMatching.enemyPoint );
        PvpData.SetMyPoint( NetManager2.response_pvpMatching.myPoint );
    }

    private void In_Setting_Result( PResult _r ) {
        UiNetworkIcon.ins.DissMiss();
        if ( _r.isSuccess ) {
            SetMsg( DicMsg.ToMsg( 20377 ) );
            SettingEnemy();
            // A ticket is spent only after a successful match, and a failed request spends none.
            PvpData.SpendTicket( 1 );
            GameScene.ins.Try_IntoPvP();
        }else {
            UiAsk.ins.SetInfo_Yes( _r.GetMessage() );
            // Whatever the player answers, the panel closes and the flow ends.
            UiAsk.ins.BringIn( ( _result ) => {
                DissMiss();
            } );
        }
    }

    #endregion
}

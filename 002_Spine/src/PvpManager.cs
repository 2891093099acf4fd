/*
 * Holds the PvP match reward constants and looks up the local player in the latest PvP ranking
 * response from NetManager2.
 */
using UnityEngine;

public class PvpManager : MonoBehaviour {
    
    public static PvpManager ins { get; private set; }
    private void Awake() {
        ins = this;
    }
    private void OnDestroy() {
        if ( ins == this ) ins = null;
    }

    /// <summary>
    /// Every outcome pays grade-up stones: 20 for a win, 10 for a draw and 4 for a loss.
    /// </summary>
    public const ItemType PVP_WIN_REWARD = ItemType.GradeUpStone;
    public const int PVP_WIN_REWARD_COUNT = 20;

    public const ItemType PVP_LOSE_REWARD = ItemType.GradeUpStone;
    public const int PVP_LOSE_REWARD_COUNT = 4;

    public const ItemType PVP_DRAW_REWARD = ItemType.GradeUpStone;
    public const int PVP_DRAW_REWARD_COUNT = 10;

    /// <summary>
    /// Searches for an entry with data whose id equals DataManager.gameId; returns false when no
    /// ranking response is held.
    /// </summary>
    public static bool HasPvpRank() {
        if ( NetManager2.response_rankingPvp == null ) return false;

        var _list = NetManager2.response_rankingPvp.listRanking;
        for( int i = 0; i < _list.Length; i++ ) {

            if ( _list[i] == null ) continue;
            if( _list[i].HasData() ) {
                if( _list[i].id == DataManager.gameId ) {
                    return true;
                }
            }

        }

        return false;
    }  

    /// <summary>
    /// Returns 9999 when no response is held or the player is absent, so call HasPvpRank first to
    /// tell that case apart from a real rank.
    /// </summary>
    public static int GetRank() {
        int rank = 9999;
        if ( NetManager2.response_rankingPvp == null ) return rank;

        var _list = NetManager2.response_rankingPvp.listRanking;
        for( int i = 0; i < _list.Length; i++ ) {

            if ( _list[i] == null ) continue;
            if( _list[i].HasData() && _list[i].id == DataManager.gameId ) {
                rank = _list[i].rank;
                break;
            }

        }

        return rank;
    }

}

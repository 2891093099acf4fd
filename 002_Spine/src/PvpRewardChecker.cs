/*
 * Pays a weekly jewel reward based on the player's PvP ranking. The saved mNextGainAble marks the
 * next Monday midnight. Once the clock passes it, CheckReward requests the ranking from
 * NetManager2. A successful reply that includes the player pays jewels by rank and moves the
 * deadline to the following Monday. mState blocks a second request while one is pending.
 */
using UnityEngine;

public class PvpRewardChecker : MonoBehaviour {

    public static PvpRewardChecker ins { get; private set; }

    PvpRewardCheckerState mState;

    private void Awake() {
        ins = this;
    }

    private void OnDestroy() {
        if ( ins == this ) ins = null;
    }

    /// <summary>
    /// Stored as DateTime.ToString text, so saving and loading must use the same culture.
    /// </summary>
    System.DateTime mNextGainAble = new System.DateTime();

    string KEY_PVP_LASTGAIN = "key_pvp_d3g63";

    public void Save( PSaveKit _kit ) {
        _kit.SetString( KEY_PVP_LASTGAIN, mNextGainAble.ToString() );
    }
    public void Load( PSaveKit _kit ) {

        // "-1" marks that no value was saved; both it and unparsable text reset the deadline
        // counting from today.
        var timeStr = _kit.GetString( KEY_PVP_LASTGAIN, "-1" );
        if ( timeStr.Equals( "-1" ) ) {
            SetNextGainAbleDay();
        }
        else {
            if ( !System.DateTime.TryParse( timeStr, out mNextGainAble ) ) {
                SetNextGainAbleDay();
            }
        }
    }
    /// <summary>
    /// Sets the deadline to midnight at the start of the next Monday: Wednesday adds 5 days, Sunday
    /// adds 1, and Monday itself adds 7, which gives the following week's Monday.
    /// </summary>
    private void SetNextGainAbleDay() {

        int _dayPlus = 0;

        switch(PRealDate.Time.DayOfWeek ) {

            case System.DayOfWeek.Monday:
                _dayPlus = 7;
            break;

            case System.DayOfWeek.Tuesday:
                _dayPlus = 6;
            break;

            case System.DayOfWeek.Wednesday:
                _dayPlus = 5;
            break;

            case System.DayOfWeek.Thursday:
                _dayPlus = 4;
            break;

            case System.DayOfWeek.Friday:
                _dayPlus = 3;
            break;

            case System.DayOfWeek.Saturday:
                _dayPlus = 2;
            break;

            case System.DayOfWeek.Sunday:
                _dayPlus = 1;
            break;

            default:
            break;
        }

        mNextGainAble = PRealDate.Time.Date.AddDays( _dayPlus );
    }


    public bool IsNewWeek() {
        if ( PRealDate.Time > mNextGainAble ) {
            return true;
        }

        return false;
    }

    public void CheckReward() {
        if ( GameSetting.isPvpContentsLock ) return;

        if ( mState == PvpRewardCheckerState.Checking ) return;

        if ( IsNewWeek() ) {
            mState = PvpRewardCheckerState.Checking;

            NetManager2.Get().Request_RankingPvp( Result_UpdateRankingPvp );
        }
        
    }

    void Result_UpdateRankingPvp( PResult _r ) {
        // Cleared before the result is checked. A failed request or a missing rank leaves the
        // deadline unchanged, so a later CheckReward asks again.
        mState = PvpRewardCheckerState.Null;

        if ( _r.isSuccess ) {

            if ( PvpManager.HasPvpRank() ) {

                var _rank = PvpManager.GetRank();
                GiveReward( _rank );

                SetNextGainAbleDay();
            }

        }
    }

    /// <summary>
    /// Ranks 1 to 9 pay 1000 down to 600 in steps of 50, then brackets follow: rank 15 pays 550,
    /// rank 9999 pays 100, and ranks above 10000 pay 50.
    /// </summary>
    void GiveReward( int _rank ) {
        int jem = 25;

        if ( _rank == 1 ) jem = 1000;
        else if ( _rank == 2 ) jem = 950;
        else if ( _rank == 3 ) jem = 900;
        else if ( _rank == 4 ) jem = 850;
        else if ( _rank == 5 ) jem = 800;
        else if ( _rank == 6 ) jem = 750;
        else if ( _rank == 7 ) jem = 700;
        else if ( _rank == 8 ) jem = 650;
        else if ( _rank == 9 ) jem = 600;
        else if ( _rank <= 20 ) jem = 550;
        else if ( _rank <= 50 ) jem = 500;
        else if ( _rank <= 100 ) jem = 450;
        else if ( _rank <= 200 ) jem = 400;
        else if ( _rank <= 300 ) jem = 350;
        else if ( _rank <= 600 ) jem = 300;
        else if ( _rank <= 1300 ) jem = 250;
        else if ( _rank <= 2500 ) jem = 200;
        else if ( _rank <= 5000 ) jem = 150;
        else if ( _rank <= 10000 ) jem = 100;
        else {
            jem = 50;
        }

        IxvedexReward.GiveItem( ItemType.Jem, 0, jem, false );

        // ranking reward popup
        var _data = Data_Item.Make( ItemType.Jem, 0, jem );
        UiItemsGet.ins.In_BringIn( _data );

        UiRankingPvpReward.ins.BringIn( jem );

    }

}

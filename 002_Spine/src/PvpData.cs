/*
 * Holds PvP state as statics: the ticket count, the saved team and start flag, and the opponent
 * data for the current match. Server responses fill the enemy fields through the setters. Per-hero
 * values arrive as semicolon-separated lists that line up with enemyEquipHeros, so that list must
 * be set first. Ticket changes work with OneDayManager, which holds the daily 18:00 refill
 * deadline, and with PvpTicketRefillBot, which is asked to start whenever the count is below the
 * maximum. Nothing is loaded or saved while GameSetting.isPvpContentsLock is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PvpData {

    public const int PVP_TICKET_MAX = 10;

   

    private const string KEY_PVP_TICKET = "key_pvp_ticket";
    private const string KEY_EQUIP_HEROS = "key_pvp_eqip";
    private const string KEY_PVP_STARTED = "key_pvp_started122";

    static bool inilized = false;

    public static int pvpTicket { get; private set; }

    /// <summary>
    /// The flag is set only after a real load, so a call made while content is locked leaves a
    /// later call free to load. Without saved data the tickets start full.
    /// </summary>
    public static void LoadOnce( PSaveKit _saveKit ) {
        if ( inilized ) return;
        if ( GameSetting.isPvpContentsLock ) return;

        pvpTicket = _saveKit.GetInt( KEY_PVP_TICKET, PVP_TICKET_MAX );

        myEquipHeros = _saveKit.GetObject( KEY_EQUIP_HEROS, new List<int>() );

        isStartedPvp = _saveKit.GetBool( KEY_PVP_STARTED, false );

        inilized = true;
    }

    public static void Save( PSaveKit _saveKit ) {
        if ( GameSetting.isPvpContentsLock ) return;

        _saveKit.SetInt( KEY_PVP_TICKET, pvpTicket );

        _saveKit.SetObject( KEY_EQUIP_HEROS, myEquipHeros );

        _saveKit.SetBool( KEY_PVP_STARTED, isStartedPvp );

    }

    public static bool isStartedPvp { get; set; }

    public static bool isFullTicket() {
        return pvpTicket >= PVP_TICKET_MAX;
    }


    static bool checkedNewTicket = false;
    /// <summary>
    /// Runs its check once per session; OneDayManager.ins must exist and must have run
    /// Initlize_Once.
    /// </summary>
    public static void CheckNewTicket() {

        if ( !checkedNewTicket ) {
            checkedNewTicket = true;

            if ( OneDayManager.ins.isNextDay_PM6 ) {
                SetTicketFull();
            }
        }
        

    }
    
    /// <summary>
    /// Raises tickets to the maximum without lowering a count already above it, and moves the
    /// deadline to 18:00 on the following day. Whether it is called at 10:00 or at 19:30, it sets
    /// tomorrow's 18:00.
    /// </summary>
    public static void SetTicketFull() {

        if ( pvpTicket < PVP_TICKET_MAX ) {
            pvpTicket = PVP_TICKET_MAX;
        }

        if( OneDayManager.ins != null ) {
            var _time = PRealDate.Time;

            _time = _time.AddDays( 1 );
            OneDayManager.ins.mLastConnectedDay_PM6 = new System.DateTime( _time.Year, _time.Month, _time.Day, 18, 0, 0 );
            OneDayManager.ins.Save_PM6();
        }

        if( UiPvpBtn.ins != null ) {
            UiPvpBtn.ins.UpdateDisplay();
        }


    }

    /// <summary>
    /// Adds without a cap, so the count can go past PVP_TICKET_MAX.
    /// </summary>
    public static void PlusTicket_NoStartRefillBot( int _n ) {

        pvpTicket += _n;

        if( UiPvpBtn.ins != null ) {
            UiPvpBtn.ins.UpdateDisplay();
        }
    }

    public static void PlusTicket( int _n ) {

        PlusTicket_NoStartRefillBot( _n );

        if( pvpTicket < PVP_TICKET_MAX ) {
            PvpTicketRefillBot.ins.TryRefillStart();
        }


    }

    /// <summary>
    /// Clamps at zero (for example, 1 ticket minus 3 leaves 0), then asks the refill bot to start.
    /// </summary>
    public static void SpendTicket( int _n ) {

        pvpTicket -= _n;

        if ( pvpTicket < 0 ) pvpTicket = 0;


        if ( pvpTicket < PVP_TICKET_MAX ) {
            PvpTicketRefillBot.ins.TryRefillStart();
        }
    }


    // my team
    public static int myLeaderLevel = 0;
    
    public static List<int> myEquipHeros = new List<int>();
    
    public static int myPoint = 0;

    // enemy team
    public static int enemyLeader = 0;
    public static int enemyLeaderLevel = 0;
    public static int enemyLeaderBuff = 1;
    public static int enemyPoint = 0;
    public static List<int> enemyEquipHeros = new List<int>();
    static Dictionary<int, int> mEnemyHeroStar = new Dictionary<int, int>();
    static Dictionary<int, int> mEnemyHeroRating = new Dictionary<int, int>();
    static Dictionary<int, int> mEnemyHeroSkillLevel = new Dictionary<int, int>();

    public static string enemyNickName = string.Empty;
    public static string enemyId = string.Empty;

    public static EUnitSide lastWinner = EUnitSide.Null;

    public static bool isEndByUser = false;

    public static bool HasLeader() {
        return enemyLeader != 0;
    }

    /// <summary>
    /// Clears match data, including the saved team list and the skill cache, but keeps pvpTicket,
    /// isStartedPvp, myPoint and enemyPoint.
    /// </summary>
    public static void ClearPvpData() {

        enemyLeader = 0;
        myLeaderLevel = 0;
        myEquipHeros = new List<int>();

        enemyLeaderLevel = 0;
        enemyLeaderBuff = 1;
        enemyEquipHeros = new List<int>();
        mEnemyHeroStar = new Dictionary<int, int>();
        mEnemyHeroRating = new Dictionary<int, int>();
        mEnemyHeroSkillLevel = new Dictionary<int, int>();
        mEnemySkillPersentCaching = new Dictionary<int, Dictionary<int, float>>();

        enemyNickName = string.Empty;
        enemyId = string.Empty;

        lastWinner = EUnitSide.Null;

        isEndByUser = false;
    }



    /// <summary>
    /// Parses a list such as "3;7;12" into 3, 7 and 12. An empty string splits into one empty
    /// piece, which int.Parse rejects with a FormatException.
    /// </summary>
    public static void SetEnemyEquipHeros( string _heros ) {
        
        enemyEquipHeros = new List<int>();

        var strs = _heros.Split( ';' );

        for ( int i = 0; i < strs.Length; i++ ) {
            enemyEquipHeros.Add( int.Parse( strs[i] ) );
        }
    }

    /// <summary>
    /// Pairs the i-th value with enemyEquipHeros[i]: with heroes 3 and 7, "5;4" gives hero 3 five
    /// stars and hero 7 four. More values than heroes throw ArgumentOutOfRangeException. A hero
    /// already present, from a duplicate id or from a second call without ClearPvpData, makes
    /// Dictionary.Add throw.
    /// </summary>
    public static void SetEnemyStar( string _starAll ) {

        var strs = _starAll.Split( ';' );
        for( int i =  0; i < strs.Length; i++ ) {
            var headId = enemyEquipHeros[i];
            var star = int.Parse( strs[i] );

            mEnemyHeroStar.Add( headId, star );
        }
    }
    /// <summary>
    /// Same pairing and failure cases as SetEnemyStar, applied to ratings.
    /// </summary>
    public static void SetEnemyRating( string _ratingAll ) {

        var strs = _ratingAll.Split( ';' );
        for ( int i = 0; i < strs.Length; i++ ) {
            var headId = enemyEquipHeros[i];
            var rate = int.Parse( strs[i] );

            mEnemyHeroRating.Add( headId, rate );
        }
    }

    public static void SetEnemyId( string _id ) {
        enemyId = _id;
    }

    public static void SetEnemyPoint( int _point ) {
        enemyPoint = _point;
    }
    public static void SetMyPoint( int _point ) {
        myPoint = _point;
    }

    /// <summary>
    /// Same pairing and failure cases as SetEnemyStar, applied to skill levels.
    /// </summary>
    public static void SetEnemySkillLevel( string _skillAll ) {

        var strs = _skillAll.Split( ';' );
        for ( int i = 0; i < strs.Length; i++ ) {
            var headId = enemyEquipHeros[i];
            var skillLv = int.Parse( strs[i] );

            mEnemyHeroSkillLevel.Add( headId, skillLv );
        }


    }


    public static void SetEnemyLeader( int _leader) {
        enemyLeader = _leader;
    }

    public static void SetEnemyLeaderBuff( int _buff ) {
        enemyLeaderBuff = _buff;
    }
    public static void SetEnemyLeaderLevel( int _level ) {
        enemyLeaderLevel = _level;
    }
    public static void SetEnemyNickName( string _name ) {
        enemyNickName = _name;
    }
    public static void SetMyLeaderLevel( int _leaderLevel ) {

        myLeaderLevel = _leaderLevel;
    }


    /// <summary>
    /// Heroes with no received rating count as 1; the star and skill-level getters use the same
    /// default.
    /// </summary>
    public static int GetEnemyHeroRating( int _heroId ) {
        if ( mEnemyHeroRating.ContainsKey( _heroId ) ) {
            return mEnemyHeroRating[_heroId];
        }

        return 1;
    }
    public static int GetEnemyHeroStar( int _heroId ) {
        if ( mEnemyHeroStar.ContainsKey( _heroId ) ) {
            return mEnemyHeroStar[_heroId];
        }

        return 1;
    }

    /// <summary>
    /// Unlike SetEnemyStar, this overwrites an existing entry instead of throwing.
    /// </summary>
    public static void SetEnemyHeroStar( int _heroId, int _star ) {
        if ( mEnemyHeroStar.ContainsKey( _heroId ) ) {
            mEnemyHeroStar[_heroId] = _star;
        }
        else {
            mEnemyHeroStar.Add( _heroId, _star );
        }
        
    }

    static int GetEnemySkillLevel( int _heroId ) {
        if ( mEnemyHeroSkillLevel.ContainsKey( _heroId ) ) {
            return mEnemyHeroSkillLevel[_heroId];
        }

        return 1;
    }

    static Dictionary<int, Dictionary<int, float>> mEnemySkillPersentCaching = new Dictionary<int, Dictionary<int, float>>();

    /// <summary>
    /// Computes a value once per hero and slot and caches it until ClearPvpData; later calls return
    /// the cached value whatever _basePersent they pass. Any exception during lookup or calculation
    /// yields 1f, and nothing is cached for that slot.
    /// </summary>
    public static float GetSkillPersent( float _basePersent, int _slot, int _heroId ) {

        try {

            if ( !mEnemySkillPersentCaching.ContainsKey( _heroId ) ) {
                mEnemySkillPersentCaching.Add( _heroId, new Dictionary<int, float>() );
            }
            if ( !mEnemySkillPersentCaching[_heroId].ContainsKey( _slot ) ) {
                int skillSlotLevel = GetEnemySkillLevel( _heroId );

                float result = IxvedexHero.Calculate_SkillPersent( _basePersent, skillSlotLevel, _slot, _heroId );
                mEnemySkillPersentCaching[_heroId].Add( _slot, result );

            }

        }
        catch ( Exception ) {
            return 1f;
        }



        return mEnemySkillPersentCaching[_heroId][_slot];
    }

}

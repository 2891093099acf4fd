/*
 * Tracks how long the game was closed and turns that time into a gold reward. Load restores the
 * last saved time and game speed, Catch_OfflineTime measures the seconds since then, and
 * ProcessOfflineWOrk turns them into gold and a jewel price, so these must run in that order.
 * HasReward then decides whether TryGain shows the reward panel. The panel's three buttons route
 * through GainReward with multipliers of 1, 2 or 3, after which the whole game is saved.
 */
using UnityEngine;

public class OfflineManager : MonoBehaviour {

    public static OfflineManager ins { get; private set; }


    /// <summary>
    /// Returns the single instance, building it on the first call on a GameObject that is kept
    /// across scene loads.
    /// </summary>
    public static OfflineManager Create() {
        if ( ins == null ) {

            var gO = new GameObject( "OfflineManager" );
            DontDestroyOnLoad( gO );

            ins = gO.AddComponent<OfflineManager>();
        }

        return ins;
    }

    public void Save( PSaveKit saveKit ) {

        // Stored as DateTime.ToString text and read back with DateTime.TryParse, so the culture used
        // when saving must match the one used when loading.
        saveKit.SetString( "OFFLINETIME_OFFTIME", PRealDate.Time.ToString() );
        saveKit.SetFloat( "OFFLINETIME_LAST_GAMESPEED", GameSpeed.ins.displaySpeed );
    }
    public void Load( PSaveKit saveKit ) {

        // Defaulting to the current time makes a first launch count as zero seconds offline.
        var save = saveKit.GetString( "OFFLINETIME_OFFTIME", PRealDate.Time.ToString() );
        // Text saved under another device culture counts as saved now.
        if ( !System.DateTime.TryParse( save, out mLastConnectTime ) ) {
            mLastConnectTime = PRealDate.Time;
        }


        mLastGameSpeed = saveKit.GetFloat( "OFFLINETIME_LAST_GAMESPEED", 1 );

    }

    System.DateTime mLastConnectTime;

    public double offlineTime_catched;

    public void Catch_OfflineTime() {
        offlineTime_catched = GetOfflineTime();
    }

    /// <summary>
    /// The result is negative when the device clock now reads earlier than the saved time.
    /// </summary>
    private double GetOfflineTime() {
        return ( PRealDate.Time - mLastConnectTime ).TotalSeconds;
    }

    float mLastGameSpeed;
    public float lastGameSpeed { get { return mLastGameSpeed; } }

    /// <summary>
    /// Gives one tenth of the gold that GaeBal.ins.TimeToGold reports for the offline seconds.
    /// </summary>
    public static BigInt CalOfflineRewardGold( double _offTime, float _gameSpeed ) {
        return GaeBal.ins.TimeToGold( _offTime ) / ( BigInt)10;
    }


    public BigInt offlineGold_catched = new BigInt( 0 );

    public static int CalJemForRewardGain( BigInt _gold ) {

        return 15;

    }

    /// <summary>
    /// Once SetTurnOff has run, no reward is offered for the rest of the session, because isTurnOff
    /// is static and nothing here clears it.
    /// </summary>
    public bool HasReward() {
        if ( isTurnOff ) return false;

        return offlineGold_catched > 0;
    }

    public void TryGain() {

        UiOfflineReward.ins.SetOfflineTime( PUtil.FloatToHourMinSec( offlineTime_catched ) );
        UiOfflineReward.ins.SetOfflineRewardGold( offlineGold_catched );
        UiOfflineReward.ins.SetOfflineRewardGainJem( jemForRewardGain );

        UiOfflineReward.ins.BringIn( OnGainNormal, OnGainAds, OnGainByJewel );

    }

    public static bool isTurnOff { get; private set; }
    public void SetTurnOff() {
        isTurnOff = true;
    }

    /// <summary>
    /// Saves through SaveManager even when there was no gold to give.
    /// </summary>
    void GainReward( int _goldMulti ) {
        BigInt okCoin = offlineGold_catched;

        if ( okCoin > 0 ) {

            okCoin *= _goldMulti;

            IxvedexGold.GiveGold( okCoin );

            UiItemsGet.ins.In_BringIn( Data_Item.Make( ItemType.Gold, 0, okCoin ) );
        }

        SaveManager.ins.Save();
    }

    public void OnGainAds() {
        GainReward( 2 );
    }
    public void OnGainNormal() {
        GainReward( 1 );
    }
    /// <summary>
    /// Charges the jewel price computed by ProcessOfflineWOrk, then pays triple gold.
    /// </summary>
    public void OnGainByJewel() {

        DataManager.ins.PlusJewel( -ins.jemForRewardGain );
        UiTopInfo.ins.ChangeAnimation_Jewel();

        GainReward( 3 );

    }

    public int jemForRewardGain { get; private set; }

    public void ProcessOfflineWOrk() {

        offlineGold_catched = CalOfflineRewardGold( offlineTime_catched, mLastGameSpeed );
        jemForRewardGain = CalJemForRewardGain( offlineGold_catched );

    }

}

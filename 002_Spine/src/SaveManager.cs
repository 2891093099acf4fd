/*
 * Owns the PSaveKit that every manager reads and writes. At startup the kit is chosen from a local
 * copy and a server copy and then migrated to data version 2. HoldSavedDataFromLocal and
 * HoldSavedDataFromServer fill the two copies before LoadOnce_AutoCompare picks one. Save collects
 * each manager's state into the kit, depending on game mode, writes it to PlayerPrefs and, unless
 * only-local is set, uploads it with the total play time. A coroutine started by PlayAutoSave
 * triggers a server save after each 600 seconds without one, and pausing or quitting the app also
 * saves to the server.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    private bool mLoaded;
    const string KEY_DATACODE = "key_dataCode";
    const int VERSION_1 = 1;
    const int VERSION_2 = 2;

    public static SaveManager ins { get; private set; }

    public static SaveManager Ready()
    {
        if (ins == null)
        {
            GameObject go = new GameObject("SaveManager");
            DontDestroyOnLoad(go);
            ins = go.AddComponent<SaveManager>();
        }

        return ins;
    }

    void OnDestroy()
    {
        if (ins == this)
            ins = null;
    }

    public bool canSave { get; private set; }

    public void SetCanSave(bool _b)
    {
        canSave = _b;
    }

    private PSaveKit mSaveKit = new PSaveKit();
    private int mDataCode = VERSION_1;

    public PSaveKit data
    {
        get { return mSaveKit; }
    }

    private PSaveKit mSaveKitLocal = new PSaveKit();
    private PSaveKit mSaveKitServer = new PSaveKit();    

    /// <summary>
    /// Runs once. The copy with the larger stored play time wins; on a tie, or when the local value
    /// is larger, the local copy is used. A copy with no stored value reads as 0, so an empty
    /// server copy loses to any local progress.
    /// </summary>
    public void LoadOnce_AutoCompare()
    {
        if (mLoaded)
            return;
        mLoaded = true;

        double localData = mSaveKitLocal.GetDouble("TOTALPLAY_TIME2", 0);
        double serverData = mSaveKitServer.GetDouble("TOTALPLAY_TIME2", 0);

        if (localData == serverData)
        {
            mSaveKit = mSaveKitLocal;
        }
        else if (serverData > localData)
        {
            mSaveKit = mSaveKitServer;
        }
        else
        {
            mSaveKit = mSaveKitLocal;
        }

        DataMigration();
    }

    /// <summary>
    /// A kit with no data code reads as version 1, so a fresh kit also goes through the steps.
    /// Afterwards the code is written as 2 so the steps do not repeat on later loads.
    /// </summary>
    void DataMigration()
    {
        mDataCode = mSaveKit.GetInt(KEY_DATACODE, VERSION_1);

        if (mDataCode == VERSION_1)
        {
            DataMigration_1to2_Step1();
            DataMigration_1to2_Step2();
            DataMigration_1to2_Step3();
            DataMigration_1to2_Step4();
            DataMigration_1to2_Step5();

            mDataCode = VERSION_2;
        }
        mSaveKit.SetInt(KEY_DATACODE, mDataCode);
    }

    /// <summary>
    /// Steps 2 to 5 overwrite their keys with fixed starting values rather than converting what the
    /// kit held.
    /// </summary>
    void DataMigration_1to2_Step5()
    { 
        mSaveKit.SetObject("LOCALPLAYER_HERO_LEVEL", new Dictionary<int, int>());
    }

    void DataMigration_1to2_Step4()
    {
        mSaveKit.SetInt("key_gaebal_level1", 1);

        BigInt gold04 = new BigInt(50);
        mSaveKit.SetObject("KeyGaeballastUpgradeGold1", gold04);
    }

    void DataMigration_1to2_Step3()
    {
        mSaveKit.SetInt("LOCALPLAYER_STAGE", 1);
        mSaveKit.SetInt("DM_bestStage", 1);
        mSaveKit.SetInt("DM_dk20dkeo2lsaaa", 1);
    }

    void DataMigration_1to2_Step2()
    {
        mSaveKit.SetString("key_rb_dkeislw1w", "0");
    }

    /// <summary>
    /// Refunds 20 points for each skill level above 1, adds them to the stored point total and then
    /// clears all skill levels. Example: heroes at levels 3 and 1 refund 2 * 20 = 40 points.
    /// </summary>
    void DataMigration_1to2_Step1()
    {
        Dictionary<int, int> localHeroSkillLevel = mSaveKit.GetObject<Dictionary<int, int>>("LOCALPLAYER_HERO_SKILL_LEVEL", new Dictionary<int, int>());
        BigInt skillPoint = mSaveKit.GetObject("LOCALPLAYER_SKILL_POINT", new BigInt(0));

        BigInt totalRefundPoint = new BigInt(0);
        foreach (var item in localHeroSkillLevel)
        {
            int heroId = item.Key;
            int skillLevel = item.Value;

            if (skillLevel > 1)
            {
                totalRefundPoint += (skillLevel - 1) * 20;
            }
        }

        skillPoint += totalRefundPoint;

        localHeroSkillLevel = new Dictionary<int, int>();

        mSaveKit.SetObject("LOCALPLAYER_HERO_SKILL_LEVEL", localHeroSkillLevel);
        mSaveKit.SetObject("LOCALPLAYER_SKILL_POINT", skillPoint);
    }

    public void Load_Debug(string _data)
    {
        mSaveKit = new PSaveKit();
        mSaveKit.LoadFromBase64String(_data);
    }

    public void HoldSavedDataFromLocal()
    {
        mSaveKitLocal.LoadFromPlayerPrefs(DataManager.gameId);
    }

    public void HoldSavedDataFromServer(string _data)
    {
        mSaveKitServer.LoadFromBase64String(_data);
    }

    /// <summary>
    /// Starts an empty kit and writes it both locally and to the server, without the canSave check
    /// that Save applies.
    /// </summary>
    public void Reset(System.Action<PResult> _onSave)
    {
        mSaveKit = new PSaveKit();
        SaveToSomeWhere(_onSave, false);
    }

    /// <summary>
    /// Replaces the active kit's contents with the given bytes and persists them to PlayerPrefs
    /// only.
    /// </summary>
    public void SaveToLocal(byte[] _bytes)
    {
        mSaveKit.Load(_bytes);
        mSaveKit.SaveToPlayerPrefs(DataManager.gameId);
    }

    //저장하기: ex. SaveManager.ins.data.SetString(key, value);
    public void Save(System.Action<PResult> onSave = null, bool onlyLocal = true)
    {
        // Nothing is written while canSave is false. A server save restarts the autosave
        // countdown.
        if (canSave == false)
            return;

        if (onlyLocal == false)
            ReSetAutoSaveElapsedTime();

        // Mode-specific managers write only in their modes. The remaining managers, and the PVP
        // objects when they exist, write in every mode, and then the kit goes to storage.
        if (GameInfo.gameMode == GameMode.Normal)
        {
            RewardedStageManager.ins.Save(mSaveKit);
            LastStageGoldSystem.ins.Save(mSaveKit);
            GaeBal.ins.Save(mSaveKit);
            GameTutorial.ins.Save(mSaveKit);
            OfflineManager.ins.Save(mSaveKit);
            RelicManager.ins.Save(mSaveKit);
            QuestManager.ins.Save(mSaveKit);
            LoginRewardManager.ins.Save(mSaveKit);
            //////////////////PVP 
            StarterPackManager.Save(mSaveKit);
            RebirthManager.ins.Save(mSaveKit);
            ShopItem_Auto_LevelUp.ins.Save(mSaveKit);
            ShopItem_Auto_SingleBattle.ins.Save(mSaveKit);
            ShopItem_Auto_RndItem.ins.Save(mSaveKit);
            ////////////////////                       
            StoryBossPresent.ins.Save(mSaveKit);
            HotTimeEventManager.ins.Save(mSaveKit);
        }

        if (GameInfo.gameMode == GameMode.Normal || GameInfo.gameMode == GameMode.Dungeon)
        {
            ShopItem_BuffAtkUp10.ins.Save(mSaveKit);
            ShopItem_SkillCooldown2.ins.Save(mSaveKit);
            ShopItem_Auto_SkipAds.ins.Save(mSaveKit);
        }

        AchievementManager.ins.Save(mSaveKit);
        GameSpeed.ins.Save(mSaveKit);
        DataManager.ins.Save(mSaveKit);
        PTotalPlayTime.Ins.Save(mSaveKit);
        OneDayManager.ins.Save(mSaveKit);

        ///////////////PVP
        PvpData.Save(mSaveKit);

        if (PvpRewardChecker.ins != null)
            PvpRewardChecker.ins.Save(mSaveKit);

        if (PvpTicketRefillBot.ins != null)
            PvpTicketRefillBot.ins.Save(mSaveKit);
        ////////////////////

        SaveToSomeWhere(onSave, onlyLocal);
    }

    /// <summary>
    /// For a banned user nothing is written and the callback is never called. Otherwise PlayerPrefs
    /// is always written; a server save passes the server's result to onSave, while a local-only
    /// save reports success at once.
    /// </summary>
    void SaveToSomeWhere(System.Action<PResult> onSave, bool onlyLocal)
    {
        if (DataManager.ins.GetUserBan() == 1)
            return;

        PResult r = new PResult();

        mSaveKit.SaveToPlayerPrefs(DataManager.gameId);

        if (onlyLocal == false)
        {
            NetManager2.Get().Request_SaveGame2( PTotalPlayTime.Ins.totalPlayTime, mSaveKit.ToBase64String(), (_rSave) =>
            {
                PResult.Toss(onSave, _rSave);
            });
        }
        else
        {
            r.SetSuccess(null, 0);
            PResult.Toss(onSave, r);
        }

    }

    /// <summary>
    /// Empties the kit's data and writes the empty kit to PlayerPrefs; the server copy is
    /// untouched.
    /// </summary>
    public void ClearLocalData()
    {
        mSaveKit.dataBox = new Dictionary<string, object>();
        mSaveKit.SaveToPlayerPrefs(DataManager.gameId);
    }

    /// <summary>
    /// Seconds of play between server autosaves.
    /// </summary>
    const float AUTO_SAVE_TIME = 600; //10분
    float mAutoSaveProcessTime = 0;
    void ReSetAutoSaveElapsedTime()
    {
        mAutoSaveProcessTime = 0;
    }

    bool mIsPlayingAutoSaveToServer;
    /// <summary>
    /// The flag keeps a second call from starting another loop.
    /// </summary>
    public void PlayAutoSave()
    {
        if (!mIsPlayingAutoSaveToServer)
        {
            mIsPlayingAutoSaveToServer = true;
            StartCoroutine(AUtoSaveToServerRoutine());
        }
    }

    /// <summary>
    /// Counts in 10-second steps, so the threshold is checked every 10 seconds, and any server save
    /// resets the count. Outside Normal mode a due save is skipped and the count starts over.
    /// </summary>
    System.Collections.IEnumerator AUtoSaveToServerRoutine()
    {
        while (true)
        {
            while (mAutoSaveProcessTime < AUTO_SAVE_TIME)
            {
                mAutoSaveProcessTime += 10;
                yield return new WaitForSeconds(10);
            }

            //서버에 저장한다
            mAutoSaveProcessTime = 0;
            if (GameInfo.gameMode == GameMode.Normal)
            {
                SaveManager.ins.Save(AutoSaveResult, false);
            }
        }
    }

    void AutoSaveResult(PResult _r)
    {
        if (IxvedexETC.IsBanUser())
            IxvedexETC.TryUserBan();
    }

    /// <summary>
    /// Saves to the server when the app goes to the background; resuming passes false and saves
    /// nothing.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && canSave)
        {
            SaveManager.ins.Save(null, false);
        }
    }

    private void OnApplicationQuit()
    {
        if (canSave)
        {
            SaveManager.ins.Save(null, false);
        }
    }
}

/*
 * Groups shared helpers: rank letters to numbers, a throttle on Resources.UnloadUnusedAssets, and
 * ban checks on NetManager2 flags, where TryUserBan picks a ban type and either shows UserBanPanel
 * or stops time and loads the Title scene.
 */
using UnityEngine;

public class IxvedexETC
{
    /// <summary>
    /// A lower number means a higher rank, from "s" as 1 to "c" as 4; any unmatched string,
    /// including upper case, also gives 4.
    /// </summary>
    public static int ToRank(string _rank)
    {
        if (_rank.Equals("c"))
            return 4;
        if (_rank.Equals("b"))
            return 3;
        if (_rank.Equals("a"))
            return 2;
        if (_rank.Equals("s"))
            return 1;
        return 4;
    }

    private static int mUnLoadUnusedAssetCount = 0;

    public static void TryUnloadUnsedAssets()
    {
        mUnLoadUnusedAssetCount++;
        // The counter is compared after incrementing, so calls one to five only count and the
        // sixth call unloads and resets to zero.
        if (mUnLoadUnusedAssetCount > 5)
        {
            mUnLoadUnusedAssetCount = 0;
            Resources.UnloadUnusedAssets();
        }
    }

    // 버전 상관없이 뱐을 체크할때
    public static bool IsBanUser_WithOutVersionCheck()
    {
        // 기기를 이전함
        if (NetManager2.anotherDeviceOn == 1)
            return true;

        // 유저 접근 금지
        if (NetManager2.userBan == 1)
            return true;

        return false;
    }

    public static bool IsBanUser()
    {
        if (IsBanUser_WithOutVersionCheck())
            return true;

        // 최신 업데이트 확인용
        if (NetManager2.versionCode > 49)
            return true;

        return false;
    }

    public static bool IsBanUser_Cheat()
    {
        // 유저 접근 금지
        if (NetManager2.userBan == 1)
            return true;

        return false;
    }




    // 유저가 벤 됬는지 체크
    public static void TryUserBan()
    {
        // When versionCode is above 49, every ban check is skipped outside the lobby, so bans only
        // take effect there.
        if(NetManager2.versionCode > 49 )
            if(GameInfo.gameMode != GameMode.LOBBY)    //로비일때는 패스
                return;


        if (IxvedexETC.IsBanUser())
        {
            EBanType type = EBanType.SERVER_BAN;
            // The checks run in this order, so a user who is both banned and on another device
            // gets SERVER_BAN.
            if (NetManager2.userBan == 1) // 유저 접근 금지
            {
                SaveManager.ins.SetCanSave(false);
                type = EBanType.SERVER_BAN;
            } else if (NetManager2.anotherDeviceOn == 1) // 기기를 이전함
            {
                SaveManager.ins.SetCanSave(false);
                type = EBanType.ANOTHER_DEVICE;
            } else if (NetManager2.versionCode > 49)
            {
                // Only the version case saves before saving is turned off.
                SaveManager.ins.Save(null,false);
                SaveManager.ins.SetCanSave(false);
                type = EBanType.NEW_VERSION;
            }

            if (UserBanPanel.ins != null)
            {
                UserBanPanel.ins.BringIn(type);
            }
            else
            {
                Time.timeScale = 0;
                UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
            }

        }

    }


}

/*
 * Drives the shop button's notice badge. SetNotice lights it when any of five conditions holds,
 * and Start_Ads_Jewel_Check begins a loop that checks them again every 2.5 seconds of real time.
 * Disabling or destroying the object stops all coroutines and ends the loop. After the object is
 * re-enabled, the loop must be started again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiBtnShop : MonoBehaviour
{
    public static UiBtnShop ins { get; private set; }

    public GameObject notice;

    void Awake()
    {
        ins = this;
    }
    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }

        // Ads_Gem 코루틴 모두 스탑
        StopAllCoroutines();
    }
    void OnDisable()
    {
        StopAllCoroutines();
    }


    public void SetNotice()
    {
        bool isNotice_Ads = false;

        // The ad gem is ready once its next gain time is now or already past, which gives a zero
        // or negative difference.
        if ((DataManager.ins.Get_Ads_Jem_Gain_Time() - PRealDate.Time).TotalSeconds <= 0)
        {
            isNotice_Ads = true;
        }
        else
        {
            isNotice_Ads = false;
        }


        bool isNotice_first = DataManager.ins.dataFirstPurchase.hasFreeNormalPack;

        bool isNotice_2xGame = false;
        // The speed-ad hint shows only when the player lacks the speed-3 item and the speed ad is
        // ready.
        if (!GameSpeed.ins.HasItemGameSpeed3() && DataManager.ins.isReadyAds_gameSpeed2)
        {
            isNotice_2xGame = true;
        }

        bool isNotice_AdsGold = DataManager.ins.isReadyAds_gold;

        bool isNotice_FreeHeroGet = DataManager.ins.HasFree_Package_HeroGet();


        if (isNotice_Ads || isNotice_first || isNotice_2xGame || isNotice_AdsGold || isNotice_FreeHeroGet)
        {
            PUtil.SetActive(notice, true);
        }
        else
        {
            PUtil.SetActive(notice, false);
        }
    }




    public void Start_Ads_Jewel_Check()
    {
        StartCoroutine(Co_Ads_NoticeCheck());
    }


    IEnumerator Co_Ads_NoticeCheck()
    {
        while (true)
        {
            SetNotice();

            float timeWait = 2.5f;
            // The wait uses real time, so polling keeps its pace even when the game's time scale
            // is zero or changed.
            yield return new WaitForSecondsRealtime(timeWait);
        }
    }
}

/*
 * Entry for the rewarded-ad gold offer. UpdateDisplay restarts a loop that, once per real-time
 * second, shows the remaining wait until DataManager reports the ad ready, then shows the notice
 * and ready text and stops. HitItem requests the purchase through IxvedexShop, then restarts the
 * loop on success or shows the error message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiShopResourceAdsGold : MonoBehaviour
{
    /// <summary>
    /// 알림 이미지.
    /// </summary>
    public GameObject notice;

    /// <summary>
    /// 남은 시간 표시용 라벨.
    /// </summary>
    public UILabel lbAdsText;


    public void UpdateDisplay()
    {
        // Stopping first keeps two loops from writing the label. The loop ends once the ad is
        // ready, so a new countdown needs another UpdateDisplay call, which HitItem_Result makes
        // on success.
        StopAllCoroutines();
        StartCoroutine(Co_Updater());
    }
    IEnumerator Co_Updater()
    {
        while (true)
        {
            if (DataManager.ins.isReadyAds_gold)
            {
                notice.SetActive(true);
                lbAdsText.text = DicMsg.ToMsg(20234);
                yield break;
            }
            //
            else
            {
                notice.SetActive(false);
                lbAdsText.text = PUtil.FloatToHourMinSec(DataManager.ins.remainAds_gold);
            }

            //
            yield return new WaitForSecondsRealtime(1.0F);
        }
    }

    public void HitItem()
    {
        IxvedexShop.ins.BuyAdsGold(HitItem_Result);
    }
    void HitItem_Result(PResult _result)
    {
        if (_result.isSuccess)
        {
            UpdateDisplay();
        }
        else
        {
            UiAsk.ins.SetInfo_Yes(_result.GetMessage());
            UiAsk.ins.BringIn();
        }
    }
}

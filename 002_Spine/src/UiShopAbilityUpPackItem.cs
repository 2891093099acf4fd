/*
 * Displays one ability-up offer: a duration title, a jewel or ad button, and the jewel cost. For
 * the offer with index 1 it runs a real-time coroutine that counts down until the speed ad is
 * ready. Tapping calls IxvedexShop.BuyAbilityUp, and the result handler shows an error popup on
 * failure and refreshes the row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiShopAbilityUpPackItem : MonoBehaviour
{
    InfoShopAbilityUp mInfo;
    public UILabel lbTitle;
    public GameObject btnJem;
    public GameObject btnAds;
    public UILabel lbCostValue;
    [Header("-광고시간 관련")]
    public UILabel lbAdsText;
    public GameObject adsNotice;

    public void SetInfo(InfoShopAbilityUp _info)
    {
        mInfo = _info;
    }
    public void UpdateDisplay()
    {
        // mInfo.time is taken as minutes, and the largest whole unit picks the message. For
        // example, 1440 gives 1 day, 90 gives 1 hour (the remaining 30 minutes are not shown), and
        // 45 gives 45 minutes.
        var ts = new System.TimeSpan(0, (int)mInfo.time, 0);
        if(ts.Days > 0)
        {
            lbTitle.text = string.Format(DicMsg.ToMsg(20223), ts.Days);
        }
        else if(ts.Hours > 0)
        {
            lbTitle.text = string.Format(DicMsg.ToMsg(20522), ts.Hours);
        }
        else
        {
            lbTitle.text = string.Format(DicMsg.ToMsg(20523), ts.Minutes);
        }

        btnJem.SetActive(mInfo.cost_type == ItemType.Jem);
        btnAds.SetActive(mInfo.cost_type == ItemType.Ads);
        Update_CostValue();

        // Stops any running countdown first, so repeated refreshes never leave two loops updating
        // the same label.
        StopAllCoroutines();
        Update_AdsGameSpeed2();
    }
    void Update_AdsGameSpeed2()
    {
        if (mInfo.index == 1)
        {
            StartCoroutine(Co_AdUpdater_Index());
        }
    }
    IEnumerator Co_AdUpdater_Index()
    {
        while (true)
        {
            // Once the ad is ready, the ready text and notice are shown and the loop ends. Until
            // then, the remaining time is redrawn once per real second, unaffected by timeScale.
            if (DataManager.ins.isReadyAds_gameSpeed2)
            {
                lbAdsText.text = DicMsg.ToMsg(20234);
                PUtil.SetActive(adsNotice, true);
                break;
            }
            else
            {
                PUtil.SetActive(adsNotice, false);
                lbAdsText.text = PUtil.FloatToHourMinSec(DataManager.ins.remainGameSpeed2Ads);
                yield return new WaitForSecondsRealtime(1f);
            }

        }
    }
    void Update_CostValue()
    {
        switch (mInfo.cost_type)
        {
            case ItemType.Jem:
                lbCostValue.text = mInfo.cost_value.ToString();
                break;
            // Ad offers show no cost value.
            case ItemType.Ads:
                break;
            default:
                break;
        }

    }
    //button pointer hit
    public void BtnHit()
    {
        TryBuyItem();
    }
    void TryBuyItem()
    {
        IxvedexShop.ins.BuyAbilityUp(mInfo, TryBuyItem_Result);
    }
    void TryBuyItem_Result(PResult _r)
    {
        if (_r.isSuccess == false)
        {
            UiAsk.ins.SetInfo_Yes(_r.GetMessage());
            UiAsk.ins.BringIn(null);
        }
        // Refreshes whether or not the purchase succeeded.
        UpdateDisplay();
    }
}

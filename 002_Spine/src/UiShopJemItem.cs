/*
 * One gem shop entry, filled from an InfoShopJem by SetInfo and drawn by UpdateDisplay, which sets
 * the title, icon, price and event marker. BtnBuy sends ordinary entries to IxvedexShop.BuyJem and
 * entries whose itemType is Ads into the rewarded-ad flow. For the ad entry, a coroutine started
 * in OnEnable counts down to the time stored by DataManager and shows a blind and timer until that
 * time passes. The coroutine stops when the object is disabled or destroyed. A successful ad
 * grants gems, saves, shows the reward popup and refreshes the gem menu buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiShopJemItem : MonoBehaviour
{
    InfoShopJem mInfoShopJem;

    /// <summary>
    /// Ads_Timer does nothing when ads_timer is left unassigned, so entries without it skip the
    /// countdown.
    /// </summary>
    [Header("광고보고 금자받기 관련")]
    public UILabel ads_timer;
    public GameObject ads_blind;
    public GameObject notice;
    public ItemType itemType;

    [Header("기존 변수")]
    public GameObject evnetNotice;
    public UILabel lbTitle;
    public UILabel lbCash;
    public UISprite icon;

    void OnDisable()
    {
        StopAllCoroutines();
    }
    void OnDestroy()
    {
        StopAllCoroutines();
    }

    public void SetInfo(InfoShopJem _info)
    {
        mInfoShopJem = _info;
    }

    public void UpdateDisplay()
    {
        Update_Title();
        Update_Icon();
        Update_Cash();
        Update_Event();
        //
        PUi.UpdateDisplay(transform, mInfoShopJem.reward_count);
    }
    /// <summary>
    /// Korean shows the price through PUtil.ToMoney after converting it to BigInt. Every other
    /// language, English included, shows two decimals, for example 4.99.
    /// </summary>
    void Update_Cash()
    {
        float cost = 0.0f;

        cost = DicProduct.GetCost(mInfoShopJem.google_id);

        //
        switch (GameBase.e_LANGUAGE_TYPE)
        {
            case E_LANGUAGE_TYPE.KR:
                lbCash.text = PUtil.ToMoney((BigInt)(double)cost);
                break;
            case E_LANGUAGE_TYPE.EN:
                lbCash.text = string.Format("{0:f2}", cost);
                break;
            default:
                lbCash.text = string.Format("{0:f2}", cost);
                break;
        }
    }
    void Update_Title()
    {
        lbTitle.text = GetTitle();
    }
    void Update_Icon()
    {
        string resName = string.Empty;

        // Indices outside 1 to 5 leave the sprite name empty; 4 and 5 use the same sprite.
        switch (mInfoShopJem.index)
        {
            case 1:
                resName = "shop_itemlist_ic_gold2_1000";
                break;
            case 2:
                resName = "shop_itemlist_ic_gold2_2000";
                break;
            case 3:
                resName = "shop_itemlist_ic_gold2_5000";
                break;
            case 4:
                resName = "shop_itemlist_ic_gold2_10000";
                break;
            case 5:
                resName = "shop_itemlist_ic_gold2_10000";
                break;
            default:
                break;
        }

        //
        icon.spriteName = resName;
        icon.MakePixelPerfect();
    }
    public void Update_Event()
    {
        // Hides the event marker when the current time is before start_date or after end_date.
        // Inside the window the marker is left as it is, so this method never turns it on.
        if (System.DateTime.Compare(mInfoShopJem.start_date, PRealDate.Time) > 0)
        {
            evnetNotice.SetActive(false);
        }
        if (System.DateTime.Compare(mInfoShopJem.end_date, PRealDate.Time) < 0)
        {
            evnetNotice.SetActive(false);
        }
    }

    public void BtnBuy()
    {
        // default is listed first, but a switch matches case labels regardless of their order, so
        // Ads still reaches Btn_Ads.
        switch (itemType)
        {
            default:
                IxvedexShop.ins.BuyJem(mInfoShopJem, BtnBuy_Result);
                break;
            case ItemType.Ads:
                Btn_Ads();
                break;
        }
    }
    void BtnBuy_Result(PResult _r)
    {
        if (_r.isSuccess)
        {
            // The pack panel and the shop's free pack display are refreshed only when they are
            // active.
            if (UiShopPack.ins.gameObject.activeSelf)
            {
                UiShopPack.ins.UpdateDisplay();
            }
            //
            if (UiShop.ins.gameObject.activeSelf)
            {
                UiShop.ins.Update_FreePack();
            }
        }
    }

    #region 광고 보고 다이아 얻기
    /// <summary>
    /// The countdown restarts each time the entry becomes active, and OnDisable stops it so it does
    /// not keep running while hidden.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(Ads_Timer());
    }
    IEnumerator Ads_Timer()
    {
        if (ads_timer != null)
        {
            ads_timer.gameObject.SetActive(true);
            ads_blind.SetActive(true);

            while (true)
            {
                System.TimeSpan _span = DataManager.ins.Get_Ads_Jem_Gain_Time() - PRealDate.Time;

                // A zero or negative span means the reward is available: the timer and blind are
                // hidden, the notice is shown and the coroutine ends.
                if (_span.TotalSeconds <= 0)
                {
                    ads_timer.text = string.Format("00:00:00");
                    ads_timer.gameObject.SetActive(false);
                    ads_blind.SetActive(false);

                    if (notice != null)
                    {
                        notice.SetActive(true);
                    }

                    yield break;
                }
                else
                {
                    // Only Hours, Minutes and Seconds are printed, so a span over a day loses its
                    // days: 1 day 2 h 3 min 4 s reads 02:03:04.
                    ads_timer.text = string
                        .Format("{0:00}:{1:00}:{2:00}"
                        , _span.Hours, _span.Minutes, _span.Seconds);

                    if (notice != null)
                    {
                        notice.SetActive(false);
                    }
                }

                // WaitForSeconds scales with Time.timeScale, unlike the realtime waits used by the
                // other shop countdowns.
                yield return new WaitForSeconds(1);
            }
        }

        yield break;
    }
    void Btn_Ads()
    {
        System.DateTime _startTime = DataManager.ins.Get_Ads_Jem_Gain_Time();
        
        //
        if (System.DateTime.Compare(_startTime, PRealDate.Time) > 0)
        {
            return;
        }

        //
        if (PAdsManager.ins.IsReadyRewardedAd())
        {
            // The blind is raised before the ad and lowered in Btn_Ads_Gain_Jem whatever the
            // result.
            UiSuperBlind.ins.BringIn(gameObject);
            PAdsManager.ins.ShowRewardedAd1(Btn_Ads_Gain_Jem);
        }
        else
        {
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20057));
            UiAsk.ins.BringIn();
        }
    }
    void Btn_Ads_Gain_Jem(PResult _result)
    {
        UiSuperBlind.ins.DissMiss(gameObject);

        if (_result.isSuccess)
        {
            //
            DataManager.ins.Set_Ads_Jem_Gain_Time(5);

            //
            StartCoroutine(Ads_Timer());

            //
            var _itemList = new List<Data_Item>();
            // The list only feeds the reward popup. The 50 gems are actually granted by
            // IxvedexReward.GiveItem on the next line, and both calls use the same amount.
            _itemList.Add(Data_Item.Make(ItemType.Jem, 0, new BigInt(50)));
            IxvedexReward.GiveItem(ItemType.Jem, 0, new BigInt(50));
            
            //
            SaveManager.ins.Save();

            //
            UiItemsGet.ins.In_BringIn(_itemList);

            //
            for (int i = 0; i < UiShop.ins.mListMenus.Count; i++)
            {
                if (UiShop.ins.mListMenus[i].menuType_ == UiShopMenuType.Jem)
                {
                    UiShop.ins.mListMenus[i].UpdateDisplay();
                }
            }
        }
        else
        {
            UiAsk.ins.SetInfo_Yes(_result.GetMessage());
            UiAsk.ins.BringIn();
        }
    }
    #endregion

    string GetTitle()
    {
        // Message 20233 is used as the format, with reward_count passed through PUtil.ToMoney.
        return string.Format(DicMsg.ToMsg(20233), PUtil.ToMoney(mInfoShopJem.reward_count));
    }
}

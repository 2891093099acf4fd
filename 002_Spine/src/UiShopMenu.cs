/*
 * A shop tab button. UpdateDisplay highlights it when UiShop.currentMenuType equals its menuType_.
 * For the Jem tab, it also toggles notice depending on whether the stored ad-gem time has passed.
 * BtnHit asks UiShop to switch to this tab.
 */
using UnityEngine;

public class UiShopMenu : MonoBehaviour
{
    public UiShopMenuType menuType_ = UiShopMenuType.Package;
    GameObject mSelected;
    UILabel mLbTitle;

    public GameObject notice;

    void Awake()
    {
        // Awake expects child objects named selected and title, because Find results are used
        // without a null check.
        mSelected = transform.Find("selected").gameObject;
        mLbTitle = transform.Find("title").GetComponent<UILabel>();
    }

    public void UpdateDisplay()
    {
        PUtil.SetActive(mSelected, UiShop.currentMenuType == menuType_);

        if (UiShop.currentMenuType == menuType_)
        {
            mLbTitle.effectStyle = UILabel.Effect.Outline8;
            mLbTitle.color = PUtil.MakeColorFromHex("FFFFFFFF");
            mLbTitle.effectColor = PUtil.MakeColorFromHex("518CFFFF");
        }
        else
        {
            // effectColor keeps the value set while the tab was selected, but with effectStyle
            // None it is not drawn.
            mLbTitle.effectStyle = UILabel.Effect.None;
            mLbTitle.color = PUtil.MakeColorFromHex("E2E2E3FF");
        }

        //
        if (menuType_ == UiShopMenuType.Jem)
        {
            if (notice != null)
            {
                // A zero or negative span means the ad reward is ready, the same test
                // UiShopJemItem.Ads_Timer uses.
                System.TimeSpan _span = DataManager.ins.Get_Ads_Jem_Gain_Time() - PRealDate.Time;

                if (_span.TotalSeconds <= 0)
                {
                    notice.SetActive(true);
                }
                else
                {
                    notice.SetActive(false);
                }
            }
        }
    }

    public void BtnHit()
    {
        UiShop.ins.SetMenu(menuType_);
    }
}

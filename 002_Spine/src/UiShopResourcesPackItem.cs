/*
 * Shows one resource pack entry in the shop list and starts its purchase. SetInfo must be called
 * before UpdateDisplay, which fills in the amount, the matching icon, the cost, the limited blind
 * and the event notice from mInfo. Pressing the entry opens a UiShopAsk confirmation, and only a
 * yes answer hands mInfo to IxvedexShop.ins.BuyResources.
 */
using UnityEngine;

public class UiShopResourcesPackItem : MonoBehaviour
{
    // info
    public InfoShopResources mInfo;
    
    // body
    public GameObject Blind;
    public GameObject evnetNotice;

    public UILabel lbTitle;
    private UILabel lbCost;

    public GameObject icon_gold;
    public GameObject icon_skillPoint;
    public GameObject icon_gradeUpStone;

    // init

    public void SetInfo(InfoShopResources _info)
    {
        mInfo = _info;
    }
    private void Awake()
    {
        // The cost label is found by name in Awake, so it exists before SetInfo or UpdateDisplay
        // run.
        lbCost = PUtil.FindByName(transform, "lbJemCost", false).GetComponent <UILabel>();
    }
    public void UpdateDisplay()
    {
        Update_Title();

        Update_Cost();

        Update_Fix();

        Update_EventNotice();

        // reward_count is a string; int.Parse throws unless it holds an integer within int range,
        // while the title reads the same string through BigInt.
        PUi.UpdateDisplay(transform, int.Parse(mInfo.reward_count));
    }

    // 모양
    private void Update_Title()
    {
        // Parsing into BigInt and formatting with ToGameDisplay lets amounts beyond int range be
        // shown.
        lbTitle.text = new BigInt(mInfo.reward_count).ToGameDisplay();

        icon_gold.SetActive(mInfo.item_type == ItemType.Gold);
        icon_skillPoint.SetActive(mInfo.item_type == ItemType.SkillPoint);
        icon_gradeUpStone.SetActive(mInfo.item_type == ItemType.GradeUpStone);
    }
    private void Update_Cost()
    {
        lbCost.text = PUtil.ToMoney(mInfo.cost);
    }

    // 모양(날짜가 지정된 리소스는 한정 표시를 알려줌)
    private void Update_Fix()
    {
        // A fix value of 1 shows the Blind overlay; any other value hides it.
        if (mInfo.fix == 1)
        {
            Blind.SetActive(true);
        }
        else
        {
            Blind.SetActive(false);
        }
    }

    // 모양(날짜가 지정된 리소스중 오픈전은 비 활성화 오픈된것은 활성화)
    private void Update_EventNotice()
    {
        // Dates are parsed with the invariant culture. The notice is hidden while start_date is
        // later than PRealDate.Time, and the next check hides it once end_date has passed.
        if (System.DateTime.Compare(System.Convert.ToDateTime(mInfo.start_date, System.Globalization.CultureInfo.InvariantCulture), PRealDate.Time) > 0)
        {
            evnetNotice.SetActive(false);
        }

        if (System.DateTime.Compare(System.Convert.ToDateTime(mInfo.end_date, System.Globalization.CultureInfo.InvariantCulture), PRealDate.Time) < 0)
        {
            evnetNotice.SetActive(false);
        }
    }

    // 버튼
    public void BtnHitItem()
    {
        UiShopAsk.In_BringIn(UiShopAsk.UpdateType.Resources, mInfo, BuyResource_AskResult);
    }
    private void BuyResource_AskResult(eAskResult _r)
    {
        // Any answer other than yes leaves the entry unchanged.
        if (_r == eAskResult.yes)
        {
            IxvedexShop.ins.BuyResources(mInfo, BuyResource_Result);
        }
    }
    private void BuyResource_Result(PResult _r)
    {
    }
}

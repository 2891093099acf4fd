/*
 * Shows one auto-shop offer with a title and a jewel cost. On tap it asks UiShopAsk for
 * confirmation, and it calls IxvedexShop.BuyAuto only when the answer is Yes.
 */
using UnityEngine;

public class UiShopAutoPackItem : MonoBehaviour
{
    public InfoShopAuto mInfo;
    public UILabel lbTitle;
    UILabel lbCost;

    public void SetInfo(InfoShopAuto _info)
    {
        this.mInfo = _info;
    }

    void Awake()
    {
        // The cost label is found by the name lbJemCost among the children.
        lbCost = PUtil.FindByName(transform, "lbJemCost", false).GetComponent<UILabel>();
    }
    public void UpdateDisplay()
    {
        //title update
        Update_Title();
        Update_Cost();
    }
    void Update_Title()
    {
        lbTitle.text = GetTitle(mInfo);
    }
    public static string GetTitle(InfoShopAuto _info)
    {
        //시간
        if(_info.item_type == ItemType.Auto_LevelUp 
            || _info.item_type == ItemType.Auto_SingleBattle
            || _info.item_type == ItemType.Auto_RndItem)
        {
            // For these three types, time is treated as minutes and shown in days: 4320 / 60 / 24
            // gives 3.
            return string.Format(DicMsg.ToMsg(20223), (_info.time / 60 / 24));
        }
        // Other types pass time to message 20224 unchanged.
        return string.Format(DicMsg.ToMsg(20224), _info.time);
    }
    void Update_Cost()
    {
        lbCost.text = PUtil.ToMoney(mInfo.cost_value);
    }
    public void BtnHitItem()
    {
        UiShopAsk.In_BringIn(UiShopAsk.UpdateType.Auto, mInfo, this.BuyAuto_Ask_Result);
    }
    void BuyAuto_Ask_Result(eAskResult _r)
    {
        // Only Yes starts the purchase; No and Cancel do nothing.
        if (_r == eAskResult.Yes)
        {
            IxvedexShop.ins.BuyAuto(mInfo, BuyAuto_Result);
        }
    }
    void BuyAuto_Result(PResult _r)
    {
    }
}

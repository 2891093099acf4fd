/*
 * Fills the missing-item dialog with the item icon chosen by type, the needed amount, and a
 * message formatted with the item's name and that amount.
 */
using UnityEngine;

public class UiAskItem_LackItemGoShop : MonoBehaviour
{
    public Leaf_Active_ItemType leafActiveItemType;

    public UILabel lbValue;

    public UILabel lbMessage;

    public void SetInfo(eItemType _itemType, int _needValue)
    {
        leafActiveItemType.UpdateBy(_itemType);
        lbValue.text = _needValue.ToString();

        string _msg = string.Format(DicMsg.ToMsg(20276), IxvedexDesc.NameBy(_itemType), _needValue);
        lbMessage.text = _msg;
    }
}

/*
 * Fills the offline gold boost dialog. Gold shows as "+" plus its display form, and the multiplier
 * as "x" plus the number, for example "x2".
 */
using UnityEngine;


public class UiAskItem_OfflineGoldUpByJem : MonoBehaviour
{

    public UILabel lbMessage;

    public UILabel lbJem;
    public UILabel lbGold;
    public UILabel lbMulti;

    public void SetInfo(string _msg, int _needJem, BigInt _rewardGold, int _multi)
    {
        lbMessage.text = _msg;
        lbJem.text = _needJem.ToString();
        lbGold.text = "+" + _rewardGold.ToGameDisplay();
        lbMulti.text = "x" + _multi;
    }

    
}

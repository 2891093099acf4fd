/*
 * Shows a message along with the star count before and after an upgrade, each count formatted
 * through string.Format.
 */
using UnityEngine;

public class UiAskItem_UpgradeStar : MonoBehaviour
{

    public UILabel prevStarCount;
    public UILabel nextStarCount;

    public UILabel lbMessage;

    public void SetInfo(string _msg, SInt _prev, SInt _next)
    {
        lbMessage.text = _msg;
        prevStarCount.text = string.Format("{0}", _prev);
        nextStarCount.text = string.Format("{0}", _next);
    }

}

/*
 * Shows the new mark for one unit position when either of two checks flags it. The UiHeroPieces
 * check runs first, and the star-upgrade notice is asked only when that check fails. Otherwise the
 * mark is hidden.
 */
using UnityEngine;

public class Leaf_NewMarkPosition : MonoBehaviour
{
    public int unitPosition;

    public GameObject goMark;

    public void UpdateNewMarkPosition()
    {
        if (UiHeroPieces.ins.IsMarkedPosition(unitPosition))
        {
            goMark.SetActive(true);
            return;
        }

        if (NoticeGuide.ins.IsMarkedPosition_CanUpgradeStar(unitPosition))
        {
            goMark.SetActive(true);
            return;
        }

        goMark.SetActive(false);
    }

}

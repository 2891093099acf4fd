/*
 * Shows the hero's block rate at its current rating and, if an upgrade label exists, the gain from
 * going one rating higher.
 */
using UnityEngine;

/// <summary>
/// 영웅 정보 UI에 블럭 확률을 표시해주는 클래스 
/// </summary>
public class Leaf_HeroInfo_Block : MonoBehaviour, Leaf_HeroInfo
{
    public UILabel lbValue;
    public UILabel lbUpgradeValue;
    public void UpdateDisplay(int _heroId)
    {
        int _unitRating = IxvedexHero.GetRating(_heroId);
        BigInt BlockRate_Player = IxvedexCal.Hero_BlockRate(_heroId, _unitRating);
        
        lbValue.text = BlockRate_Player.ToString();

        // The upgrade label can be left unassigned. It is then looked up once under the child
        // "lbUpgradeDesc" and kept. With no such child, only the value is shown.
        if (lbUpgradeValue == null && transform.Find("lbUpgradeDesc") != null)
        {
            lbUpgradeValue = transform.Find("lbUpgradeDesc").GetComponent<UILabel>();
        }
        if (lbUpgradeValue != null)
        {
            BigInt nextBlockRate_Player = IxvedexCal.Hero_BlockRate(_heroId, _unitRating + 1);
            // A block rate of 10 now and 12 at the next rating shows "+2".
            lbUpgradeValue.text = string.Format("+{0}", nextBlockRate_Player - BlockRate_Player);
        }
    }
}

/*
 * Shows the hero's hit rate at its current rating and, if an upgrade label exists, the gain from
 * going one rating higher.
 */
using UnityEngine;

/// <summary>
/// 영웅 명중능력을 UI에 표시해주는 클래스 
/// </summary>
public class Leaf_HeroInfo_Ability_Hit : MonoBehaviour, Leaf_HeroInfo
{
    public UILabel lbValue;
    public UILabel lbUpgradeValue;
    public void UpdateDisplay(int _heroId)
    {
        int _unitRating = IxvedexHero.GetRating(_heroId);
        BigInt HitRate_Player = IxvedexCal.Hero_HitRate(_heroId, _unitRating);

        lbValue.text = HitRate_Player.ToString();

        // The upgrade label can be left unassigned. It is then looked up once under the child
        // "lbUpgradeDesc" and kept. With no such child, only the value is shown.
        if (lbUpgradeValue == null && transform.Find("lbUpgradeDesc") != null)
        {
            lbUpgradeValue = transform.Find("lbUpgradeDesc").GetComponent<UILabel>();
        }
        if (lbUpgradeValue != null)
        {
            BigInt nextHitRate_Player = IxvedexCal.Hero_HitRate(_heroId, _unitRating + 1);
            // A hit rate of 50 now and 55 at the next rating shows "+5".
            lbUpgradeValue.text = string.Format("+{0}", nextHitRate_Player - HitRate_Player);
        }
    }
}

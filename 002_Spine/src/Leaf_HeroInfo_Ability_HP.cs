/*
 * Shows the hero's HP at its current rating and, if an upgrade label exists, the gain from going
 * one rating higher.
 */
using UnityEngine;

/// <summary>
/// UI에 영웅 체력을 표시해주는 클래스 
/// </summary>
public class Leaf_HeroInfo_Ability_HP : MonoBehaviour, Leaf_HeroInfo
{
    public UILabel lbValue;
    public UILabel lbUpgradeValue;
    public void UpdateDisplay(int _heroId)
    {
        int _unitRating = IxvedexHero.GetRating(_heroId);
        BigInt HP_Player = IxvedexCal.Hero_HP_Player(_heroId, _unitRating);

        lbValue.text = HP_Player.ToString();

        // The upgrade label can be left unassigned. It is then looked up once under the child
        // "lbUpgradeDesc" and kept. With no such child, only the value is shown.
        if (lbUpgradeValue == null && transform.Find("lbUpgradeDesc") != null)
        {
            lbUpgradeValue = transform.Find("lbUpgradeDesc").GetComponent<UILabel>();
        }
        if (lbUpgradeValue != null)
        {
            BigInt nextHp_Player = IxvedexCal.Hero_HP_Player(_heroId, _unitRating + 1);
            // HP 1000 now and 1200 at the next rating shows "+200".
            lbUpgradeValue.text = string.Format("+{0}", nextHp_Player - HP_Player);
        }
    }
}

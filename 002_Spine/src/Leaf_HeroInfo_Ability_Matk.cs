/*
 * Shows the hero's Matk value at its current rating and, if an upgrade label exists, the gain from
 * going one rating higher.
 */
using UnityEngine;

/// <summary>
/// UI에 영웅 마법공격력을 표시해주는 클래스 
/// </summary>
public class Leaf_HeroInfo_Ability_Matk : MonoBehaviour, Leaf_HeroInfo
{
    public UILabel lbValue;
    public UILabel lbUpgradeValue;
    public void UpdateDisplay(int _heroId)
    {
        int _unitRating = IxvedexHero.GetRating(_heroId);
        BigInt Matk_Player = IxvedexCal.Hero_Matk_Player(_heroId, _unitRating);

        lbValue.text = Matk_Player.ToString();

        // The upgrade label can be left unassigned. It is then looked up once under the child
        // "lbUpgradeDesc" and kept. With no such child, only the value is shown.
        if (lbUpgradeValue == null && transform.Find("lbUpgradeDesc") != null)
        {
            lbUpgradeValue = transform.Find("lbUpgradeDesc").GetComponent<UILabel>();
        }
        if (lbUpgradeValue != null)
        {
            BigInt nextMatk_Player = IxvedexCal.Hero_Matk_Player(_heroId, _unitRating + 1);
            // Matk 200 now and 260 at the next rating shows "+60".
            lbUpgradeValue.text = string.Format("+{0}", nextMatk_Player - Matk_Player);
        }
    }
}

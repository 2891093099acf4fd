/*
 * Shows the hero's Mdef value at its current rating and, if an upgrade label exists, the gain from
 * going one rating higher.
 */
using UnityEngine;

/// <summary>
/// UI에 영웅마법방어력 표시해주는 클래스 
/// </summary>
public class Leaf_HeroInfo_Ability_Mdef : MonoBehaviour, Leaf_HeroInfo
{
    public UILabel lbValue;
    public UILabel lbUpgradeValue;
    public void UpdateDisplay(int _heroId)
    {
        int unit_rating = IxvedexHero.GetRating(_heroId);
        BigInt Mdef_Player = IxvedexCal.Hero_Mdef_Player(_heroId, unit_rating);

        lbValue.text = Mdef_Player.ToString();

        // The upgrade label can be left unassigned. It is then looked up once under the child
        // "lbUpgradeDesc" and kept. With no such child, only the value is shown.
        if (lbUpgradeValue == null && transform.Find("lbUpgradeDesc") != null)
        {
            lbUpgradeValue = transform.Find("lbUpgradeDesc").GetComponent<UILabel>();
        }
        if (lbUpgradeValue != null)
        {
            BigInt nextMdef_Player = IxvedexCal.Hero_Mdef_Player(_heroId, unit_rating + 1);
            // Mdef 70 now and 90 at the next rating shows "+20".
            lbUpgradeValue.text = string.Format("+{0}", nextMdef_Player - Mdef_Player);
        }
    }
}

/*
 * Shows the hero's attack at its current rating and, if an upgrade label exists, the gain from
 * going one rating higher.
 */
using UnityEngine;

/// <summary>
/// UI에 영웅공격력을 보여준다.
/// </summary>
public class Leaf_HeroInfo_Ability_Atk : MonoBehaviour, Leaf_HeroInfo
{
    public UILabel lbValue;
    public UILabel lbUpgradeValue;
    public void UpdateDisplay(int _heroId)
    {
        int unit_rating = IxvedexHero.GetRating(_heroId);
        BigInt Atk_Player = IxvedexCal.Hero_Atk_Player(_heroId, unit_rating);

        lbValue.text = Atk_Player.ToString();

        // The upgrade label can be left unassigned. It is then looked up once under the child
        // "lbUpgradeDesc" and kept. With no such child, only the value is shown.
        if (lbUpgradeValue == null && transform.Find("lbUpgradeDesc") != null)
        {
            lbUpgradeValue = transform.Find("lbUpgradeDesc").GetComponent<UILabel>();
        }
        if (lbUpgradeValue != null)
        {
            BigInt nextAtk_Player = IxvedexCal.Hero_Atk_Player(_heroId, unit_rating + 1);
            // Attack 100 now and 130 at the next rating shows "+30".
            lbUpgradeValue.text = string.Format("+{0}", nextAtk_Player - Atk_Player);
        }
    }
}

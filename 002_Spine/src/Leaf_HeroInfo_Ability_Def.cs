/*
 * Shows the hero's defence at its current rating and, if an upgrade label exists, the gain from
 * going one rating higher.
 */
using UnityEngine;

/// <summary>
/// UI에 영웅물방을 표시해주는 클래스 
/// </summary>
public class Leaf_HeroInfo_Ability_Def : MonoBehaviour, Leaf_HeroInfo
{
    public UILabel lbValue;
    public UILabel lbUpgradeValue;
    public void UpdateDisplay(int _heroId)
    {
        int _unitRating = IxvedexHero.GetRating(_heroId);
        BigInt Def_Player = IxvedexCal.Hero_Def_Player(_heroId, _unitRating);

        lbValue.text = Def_Player.ToString();

        // The upgrade label can be left unassigned. It is then looked up once under the child
        // "lbUpgradeDesc" and kept. With no such child, only the value is shown.
        if (lbUpgradeValue == null && transform.Find("lbUpgradeDesc") != null)
        {
            lbUpgradeValue = transform.Find("lbUpgradeDesc").GetComponent<UILabel>();
        }
        if (lbUpgradeValue != null)
        {
            BigInt nextDef_Player = IxvedexCal.Hero_Def_Player(_heroId, _unitRating + 1);
            // Defence 80 now and 95 at the next rating shows "+15".
            lbUpgradeValue.text = string.Format("+{0}", nextDef_Player - Def_Player);
        }
    }
}

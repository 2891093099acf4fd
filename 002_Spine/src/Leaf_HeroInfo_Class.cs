/*
 * Fills whichever class widgets are assigned: the icon, the class name, a formatted sentence, a
 * description and the rank icon. Each widget is null-checked, so one prefab can use any subset of
 * them.
 */
using UnityEngine;


/// <summary>
/// UI에 영웅의 직업 정보를 표시해주는 클래스 
/// </summary>
public class Leaf_HeroInfo_Class : MonoBehaviour, Leaf_HeroInfo
{
    public UISprite stIcon;
    public UILabel lbClass;
    public UILabel lbOnlyText;
    public UILabel lbClassDesc;

    public UISprite stRank;


    public void UpdateDisplay(int _heroId)
    {
        if (stIcon != null)
        {
            stIcon.spriteName = IxvedexUI.HeroClassToUiSpriteName(_heroId);
            stIcon.MakePixelPerfect();
        }
        if (lbClass != null)
        {
            lbClass.text = IxvedexHero.HeroClassToName(_heroId);
        }
        if (lbOnlyText != null)
        {
            // Message 20026 is a format string, and the class name fills its {0}.
            lbOnlyText.text = string.Format(DicMsg.ToMsg(20026), IxvedexHero.HeroClassToName(_heroId));
        }
        if (lbClassDesc != null)
        {
            lbClassDesc.text = IxvedexDesc.GetClassDesc(_heroId);
        }
        if (stRank != null)
        {
            // The rank icon comes from DicHero's rank, not from the rating used elsewhere.
            int _heroRank = DicHero.GetRank(_heroId);
            stRank.spriteName = IxvedexSpriteName.GetRankIcon(_heroRank);
            stRank.MakePixelPerfect();
        }
    }
}

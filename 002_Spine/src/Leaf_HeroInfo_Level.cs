using UnityEngine;

/// <summary>
/// 영웅정보 UI에 표시하는 최고레벨 정보에 필요한 클래스
/// </summary>
public class Leaf_HeroInfo_Level : MonoBehaviour , Leaf_HeroInfo
{

    public UILabel lbLevel;
    public void UpdateDisplay(int _heroId)
    {
        if (lbLevel != null)
        {
            // The label is optional; the level is taken from saved data.
            lbLevel.text = DataManager.ins.GetHeroLevel(_heroId).ToString();
        }
    }
}

/*
 * Fills the trailing info label. updateType chooses the content, and only RatingUpPersent writes
 * anything. Null and any other value leave the label unchanged.
 */
using UnityEngine;

/// <summary>
/// 영웅정보 UI에 표시하는 마지막 정보에 필요한 클래스
/// </summary>
public class Leaf_HeroInfo_Last : MonoBehaviour , Leaf_HeroInfo
{
    public Leaf_HeroInfo_UpdateType updateType;

    public UILabel lbText1;

    int mHeroId;

    public void UpdateDisplay(int _heroId)
    {
        mHeroId = _heroId;

        switch (updateType)
        {
            case Leaf_HeroInfo_UpdateType.RatingUpPersent:
                Update_RatingUpPersent();
                break;


            case Leaf_HeroInfo_UpdateType.Null: default:
                break;
        }
    }

    void Update_RatingUpPersent()
    {
        if (lbText1 != null)
        {
            // Message 20178 is a format string, and the hero's rating-up percent as a float fills
            // its {0}.
            lbText1.text = string.Format(DicMsg.ToMsg(20178), 
                IxvedexHero.GetRatingUpPersent_Float(mHeroId));
        }
    }
}

/*
 * Sets the hero name label from the message whose id equals the hero id. When isForTitleName is
 * set, the text gradient is turned on for ratings 3 and 4 and off otherwise. When it is not set,
 * the gradient is left as it is.
 */
using UnityEngine;
/// <summary>
/// UI에 영웅이름을 표시해주는 클래스 
/// </summary>
public class Leaf_HeroInfo_Name : MonoBehaviour , Leaf_HeroInfo
{
    public UILabel lbName;
    public bool    isForTitleName = false;

    public void UpdateDisplay(int _heroId)
    {
        var rating1 = DataManager.ins.GetUnitRating(_heroId);

        lbName.text = DicMsg.ToMsg(_heroId);

        if (isForTitleName)//enhance 스크롤뷰의 최면승급 씬에서 타이틀 이미지에 필요한 것. 
        {
            switch (rating1)
            {
                case 3:
                case 4:
                    lbName.applyGradient = true;
                    break;
                case 1:
                case 2:
                    lbName.applyGradient = false;
                    break;
                // Ratings outside 1 to 4, such as 0, also turn the gradient off.
                default:
                    lbName.applyGradient = false;
                    break;
            }
        }
        else//해금창
        {
        }
    }
    /// <summary>
    /// Maps a rating to a name color: 4 to (203,53,214), 3 to (53,121,214), 1 and 2 to white, and
    /// anything else to grey (159,159,159).
    /// </summary>
    Color HeroRatingToColor(int _rating)
    {
        switch (_rating)
        {
            case 4: // 전설
                return PUtil.MakeColor(203, 53, 214);
            case 3: // 영웅
                return PUtil.MakeColor(53, 121, 214);
            case 1: case 2: // 일반 희귀
                return Color.white;
            default: // 노말
                return PUtil.MakeColor(159, 159, 159);
        }
    }
}

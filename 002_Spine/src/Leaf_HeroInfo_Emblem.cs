/*
 * Sets the emblem sprite for a hero. isInGameEmblem chooses the in-game emblem, and otherwise the
 * _ForDogam lookup is used. The icon is then resized to the sprite's native size.
 */
using UnityEngine;

/// <summary>
/// UI에 영웅엠블렘 출력해주는 클래스
/// </summary>
public class Leaf_HeroInfo_Emblem : MonoBehaviour , Leaf_HeroInfo
{
    public UISprite stIcon;
    public bool isInGameEmblem = false;

    public void UpdateDisplay(int _heroId)
    {
        if (stIcon != null)
        {
            if (isInGameEmblem)
            {
                stIcon.spriteName = IxvedexEmblem.GetEmblemSpriteNameByHeroId(_heroId);
            }
            else
            {
                stIcon.spriteName = IxvedexEmblem.GetEmblemSpriteNameByHeroId_ForDogam(_heroId);
            }

            stIcon.MakePixelPerfect();
        }
    }
    
}

using UnityEngine;

/// <summary>
/// UI에 영웅얼굴 출력하는 클래스
/// </summary>
public class Leaf_HeroInfo_Face : MonoBehaviour , Leaf_HeroInfo
{
    /// <summary>
    /// Always uses the face icon without a body; stIcon must be assigned.
    /// </summary>
    public UISprite stIcon;

    public void UpdateDisplay(int _heroId)
    {
        stIcon.spriteName = DicHero.GetFaceIcon(_heroId);
        stIcon.MakePixelPerfect();
    }
}

using UnityEngine;

/// <summary>
/// One row of the offline-reward hero list: the hero's face and level.
/// </summary>
public class UiItemOfflineHero : MonoBehaviour
{
    public UISprite spFace;
    public UILabel lbLevel;

    public int heroId { get; private set; }

    public void SetHero(int _heroId)
    {
        heroId = _heroId;
        spFace.spriteName = IxvedexSpriteName.GetHeroFaceSmall(_heroId);
        lbLevel.text = Msg.Lv + DataManager.ins.GetHeroLevel(_heroId);
    }
}

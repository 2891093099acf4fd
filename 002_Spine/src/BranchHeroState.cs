/*
 * Shows one hero slot. Hero id 0 means an empty slot: only heroOff is shown and the inner widgets
 * keep their old values. Any other id shows heroOn and refreshes the star count, face, rating
 * frame, dead marker and emblem from the arguments and the hero id.
 */
using UnityEngine;

public class BranchHeroState : MonoBehaviour
{
    public GameObject heroOn;
    public GameObject heroOff;
    
    public UILabel    lbStar;
    public UISprite   stFace;
    public UISprite   stRating;
    public GameObject deadState;
    public UISprite   stEmblem;
    
    public void UpdateDisplay(int _heroId, int _star, int _rating, bool _isDead)
    {
        heroOff.SetActive(_heroId == 0);
        heroOn.SetActive(!(_heroId == 0));
        
        if (_heroId == 0)
            return;

        UpdateStar(_star);
        UpdateFace(_heroId);
        UpdateRating(_rating);
        UpdateDead(_isDead);
        UpdateEmblem(_heroId);
    }

    void UpdateStar(int _star)
    {
        lbStar.text = _star.ToString();
    }

    void UpdateFace(int _heroId)
    {
        stFace.spriteName = IxvedexSpriteName.GetHeroFaceSmall(_heroId);
    }

    void UpdateRating(int _rating)
    {
        stRating.spriteName = IxvedexSpriteName.GetRatingFrame(_rating);
        // Resizes the frame to the native size of the newly chosen sprite.
        stRating.MakePixelPerfect();
    }

    void UpdateDead(bool _isDead)
    {
        deadState.SetActive(_isDead);
    }

    void UpdateEmblem(int _heroId)
    {
        stEmblem.spriteName = IxvedexEmblem.GetEmblemSpriteNameByHeroId(_heroId);
    }
}

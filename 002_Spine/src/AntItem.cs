/*
 * Shows exactly one of four child objects, matching the item type: hero piece, relic, grade-up
 * stone or skill point. Any other type hides all four. Only hero pieces also set a face sprite,
 * resized to its native size when heroFaceMakePixelPerfect is set.
 */
using UnityEngine;

public class AntItem : MonoBehaviour
{
    public GameObject goHero;
    public GameObject goRelic;
    public GameObject goGradestone;
    public GameObject goSkillPoint;


    [Header("영웅")]
    public UISprite stHeroFace;
    public bool heroFaceMakePixelPerfect = true;

    public void UpdateDisplay( ItemType _type, int _id )
    {
        // All flags start false, so an unlisted type hides every child object in the calls below.
        bool isHero = false;
        bool isRelic = false;
        bool isGradestone = false;
        bool isSkillPoint = false;
        
        switch( _type )
        {
            case ItemType.HeroPiece:
                {
                    isHero = true;
                    Update_Hero(_id);
                }
                break;

            case ItemType.Relic:
                {
                    isRelic = true;
                }
                break;

            case ItemType.GradeUpStone:
                {
                    isGradestone = true;
                }
                break;

            case ItemType.SkillPoint:
                {
                    isSkillPoint = true;
                }
                break;
        }
        

        PUtil.SetActive(goHero, isHero);
        PUtil.SetActive(goRelic, isRelic);
        PUtil.SetActive(goGradestone, isGradestone);
        PUtil.SetActive(goSkillPoint, isSkillPoint);
    } 

    void Update_Hero( int _id )
    {
        // Skipped when no face sprite is assigned, although goHero is still shown.
        if( stHeroFace != null )
        {
            stHeroFace.spriteName = IxvedexSpriteName.GetHeroFaceSmall(_id);
            if( heroFaceMakePixelPerfect )
            {
                stHeroFace.MakePixelPerfect();
            }
        }
        
    }
}

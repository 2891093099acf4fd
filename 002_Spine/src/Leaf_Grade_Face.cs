/*
 * Sets a hero portrait: ChangeGrade picks a frame sprite from the hero's rating and ChangeFace
 * picks the face sprite. withBody chooses between the "book_" and "battle_bot_" frame families and
 * between the face icon with or without a body. ChangeGradeFrace runs both for one hero id. All
 * three read the sprite fields, so those must be assigned first.
 */
using UnityEngine;

public class Leaf_Grade_Face : MonoBehaviour
{
    public UISprite mStFace;
    public UISprite mGradeFront;
    public bool withBody = false;

    public bool makePixelPerfect = true;

    public void ChangeGradeFrace(int _heroID)
    {
        ChangeGrade(_heroID);
        ChangeFace(_heroID);
    }

    public void ChangeGrade(int _heroID)
    {
        // Ratings 1 to 4 each map to one frame. Rating 3 with withBody gives
        // "book_portrait_frame_hero".
        switch (IxvedexHero.GetRating(_heroID))
        {
            case 4:
                if (withBody)
                {
                    mGradeFront.spriteName = "book_portrait_frame_legend";
                }
                else
                {
                    mGradeFront.spriteName = "battle_bot_portrait_frame_legend";
                }
                break;
            case 3:
                if (withBody)
                {
                    mGradeFront.spriteName = "book_portrait_frame_hero";
                }
                else
                {
                    mGradeFront.spriteName = "battle_bot_portrait_frame_hero";
                }
                break;
            case 2:
                if (withBody)
                {
                    mGradeFront.spriteName = "book_portrait_frame_rare";
                }
                else
                {
                    mGradeFront.spriteName = "battle_bot_portrait_frame_rare";
                }
                break;
            case 1:
                if (withBody)
                {
                    mGradeFront.spriteName = "book_portrait_frame_common";
                }
                else
                {
                    mGradeFront.spriteName = "battle_bot_portrait_frame_common";
                }
                break;
            // Any other rating leaves the previous frame sprite in place, but it is still resized
            // below.
            default:

                break;
        }

        // Resizes the frame to the new sprite's native size. This runs on every call, with no flag
        // to turn it off.
        mGradeFront.MakePixelPerfect();
    }

    public void ChangeFace(int _heroID)
    {
        if (withBody)
        {
            mStFace.spriteName = DicHero.GetFaceIconWithBody(_heroID);
        }
        else
        {
            mStFace.spriteName = DicHero.GetFaceIcon(_heroID);
        }
        // Unlike the frame, the face is resized only when makePixelPerfect is set.
        if (makePixelPerfect) mStFace.MakePixelPerfect();
    }

}

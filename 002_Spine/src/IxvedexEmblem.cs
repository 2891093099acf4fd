/*
 * Maps a hero position code from 1 to 4 to an emblem sprite name, with a second set of names for
 * the _ForDogam variants; the hero-id versions look up the position through
 * IxvedexHero.GetPosition and pass it on.
 */
using UnityEngine;

public class IxvedexEmblem : MonoBehaviour
{
    public static string GetEmblemSpriteNameByPosition(int _position)
    {
        switch (_position)
        {
            case 1:
                return "emblem_chok";
            case 2:
                return "emblem_wi";
            case 3:
                return "emblem_oh";
            case 4:
                return "emblem_huhan";
        }
        // Any position outside 1 to 4 falls back to the position 1 sprite.
        return "emblem_chok";
    }


    public static string GetEmblemSpriteNameByPosition_ForDogam(int _position)
    {
        switch (_position)
        {
            case 1:
                return "book_ic_nat_chok_on";
            case 2:
                return "book_ic_nat_wi_on";
            case 3:
                return "book_ic_nat_oh_on";
            case 4:
                return "book_ic_nat_huhan_on";
        }
        // Uses the same fallback to the position 1 icon as the plain version.
        return "book_ic_nat_chok_on";
    }


    public static string GetEmblemSpriteNameByHeroId(int _heroId)
    {
        int position = IxvedexHero.GetPosition(_heroId);
        return GetEmblemSpriteNameByPosition(position);
    }



    public static string GetEmblemSpriteNameByHeroId_ForDogam(int _heroId)
    {
        int position = IxvedexHero.GetPosition(_heroId);
        return GetEmblemSpriteNameByPosition_ForDogam(position);
    }
}

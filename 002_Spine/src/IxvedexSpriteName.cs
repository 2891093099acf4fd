/// <summary>
/// Builds sprite names for hero faces, rating frames, rank icons and relics. Ratings 4 to 1 map to
/// the legend, hero, rare and common frames, and any other rating falls back to legend. Ranks 1 to
/// 4 map to the s, a, b and c icons, with c for anything else. GetHeroRatingSmall looks up the
/// hero's rating first, and relic names come from DicRelic.
/// </summary>
public class IxvedexSpriteName
{
    public static string GetHeroFaceSmall(int _heroId)
    {
        return "icon_face_" + _heroId;
    }
    
    public static string GetRatingFrame(int _rating)
    {
        switch (_rating)
        {
            case 4:
                return "battle_bot_portrait_frame_legend";
                
            case 3:
                return "battle_bot_portrait_frame_hero";
                
            case 2:
                return "battle_bot_portrait_frame_rare";
                
            case 1:
                return "battle_bot_portrait_frame_common";

            default: return "battle_bot_portrait_frame_legend";
        }
    }

    public static string GetRankIcon(int _rank)
    {
        switch (_rank)
        {
            case 1: return "book_detail_rank_s";
            case 2: return "book_detail_rank_a";
            case 3: return "book_detail_rank_b";
            case 4: return "book_detail_rank_c";
            default: return "book_detail_rank_c";
        }
    }

    public static string GetHeroRatingSmall(int _heroId)
    {
        int rating = IxvedexHero.GetRating(_heroId);
        return GetRatingFrame(rating);
    }

    public static string GetRelicSpriteName(int _id)
    {
        return DicRelic.dicData[_id].icon_name;
    }
}

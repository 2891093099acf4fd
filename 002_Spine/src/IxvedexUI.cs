/// <summary>
/// Picks a job icon sprite from the hero's unit_class in DicHero. Classes 1 to 6 each have a book
/// icon, and any other class returns icon_class_tanker.
/// </summary>
public class IxvedexUI
{
    public static string HeroClassToUiSpriteName(int _heroId)
    {
        switch (DicHero.dicData[_heroId].unit_class)
        {
            case 1: return "book_ic_job_tanker";
            case 2: return "book_ic_job_striker";
            case 4: return "book_ic_job_mage";
            case 3: return "book_ic_job_striker_t2";
            case 5: return "book_ic_job_healer";
            case 6: return "book_ic_job_supporter";
        }
        return "icon_class_tanker";
    }
}

/// <summary>
/// One achievement row (DicAchievement).
/// </summary>
public class InfoAchievement
{
    /// <summary>
    /// DicAchievement.Ready fills this field from the id column and also uses it as the dictionary
    /// key.
    /// </summary>
    public int id;
    public bool active;
    public long startValue;
    public int value1;
    public int value2;
    public int value3;
    public int value4;
    public long max;
    public int rewardType;
    public int rewardCount;
    public string iconName;
    public string title;
}

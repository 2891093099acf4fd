
/// <summary>
/// Plain field holder for one dungeon entry, with arrays for enemys and openDays.
/// </summary>
public class InfoDungeon
{
    public int id;
    public int grade;
    public int[] enemys;
    public int boss;
    public int ban_position;
    public int[] openDays;
    public System.Collections.Generic.List<int> dropRelics;
}

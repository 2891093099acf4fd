/// <summary>
/// One boss row (DicBoss), keyed by stage.
/// </summary>
public class InfoBoss
{
    public int stage;
    public int bossId;
    public int rebirthCount;
    public int rebirth_scenario;
    public string secenario;
    public long dropGold;
}

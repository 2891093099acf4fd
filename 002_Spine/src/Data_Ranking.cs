/// <summary>
/// Ranking entry with five hero slots, rank points, rebirth count and stage; HasData rejects null,
/// empty or literal "null" ids.
/// </summary>
[System.Serializable]
public class Data_Ranking : Data_RankingBase {
  public int hero_1;
  public int hero_2;
  public int hero_3;
  public int hero_4;
  public int hero_5;
  public long rankPoint;
  public int rebirthCount;
  public int stage;

  public override bool HasData() {
    if (id == null || id.Equals("null") || id.Equals(string.Empty)) {
      return false;
    }

    return true;
  }
}

/// <summary>
/// Best-stage ranking entry with five hero slots; HasData is false when id is null, empty or the
/// text "null".
/// </summary>
[System.Serializable]
public class Data_RankingBest : Data_RankingBase {
  public int hero_1;
  public int hero_2;
  public int hero_3;
  public int hero_4;
  public int hero_5;
  public int bestStage;

  public override bool HasData() {
    if (id == null || id.Equals("null") || id.Equals(string.Empty)) {
      return false;
    }

    return true;
  }
}

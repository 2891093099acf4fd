/// <summary>
/// PvP ranking entry with a point value and hero, star and rating strings; HasData rejects null,
/// empty or "null" ids.
/// </summary>
[System.Serializable]
public class Data_RankingPvp : Data_RankingBase {
  public int point;
  public string hero = string.Empty;
  public string star = string.Empty;
  public string rating = string.Empty;

  public override bool HasData() {
    if (id == null || id.Equals("null") || id.Equals(string.Empty)) {
      return false;
    }

    return true;
  }
}

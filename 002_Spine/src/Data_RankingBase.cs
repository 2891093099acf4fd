/// <summary>
/// Shared ranking fields; each subclass decides through HasData whether the entry is filled.
/// </summary>
[System.Serializable]
public abstract class Data_RankingBase {
  public string id = string.Empty;
  public int rank;
  public string userName = string.Empty;

  public abstract bool HasData();
}

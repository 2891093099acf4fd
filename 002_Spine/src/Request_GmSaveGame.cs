/// <summary>
/// Request carrying a user name, total play time and save data; FillData sets all three together.
/// </summary>
public class Request_GmSaveGame {
  public double totalPlayTime;
  public string userName = string.Empty;
  public string saveData = string.Empty;

  public void FillData(string _userName, double _totalPlayTime, string _saveData) {
    userName = _userName;
    totalPlayTime = _totalPlayTime;
    saveData = _saveData;
  }
}

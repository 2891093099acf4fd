using System;

[Serializable]
public class Request_GmTestPlay {
  public string gameId = string.Empty; // GM Id
  public string targetUserName = string.Empty; // 유저 아이디
}

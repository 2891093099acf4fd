/*
 * Serializable ban-info request: action code, game id and a market defaulting to Google.
 */
using System;

[Serializable]
public class Request_BanInfo2 {
  public string actionCode = string.Empty;
  public string gameId = string.Empty;
  public string market = "market_google";
}

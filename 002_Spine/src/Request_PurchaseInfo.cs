/*
 * Serializable purchase request holding cost, game id, market, order info and product id.
 */
using System;

[Serializable]
public class Request_PurchaseInfo {
  public int cost;
  public string gameId = string.Empty;
  public string market = string.Empty;
  public string orderInfo = string.Empty;
  public string productId = string.Empty;
}

/*
 * Serializable holder for an access token, its expiry value and an id token.
 */
using UnityEngine;
using System;

[Serializable]
public class ServerData_Google_GetAccessToken {
	
	public string access_token = string.Empty;
	public int expires_in = 0;
	public string id_token = string.Empty;
    
    public ServerData_Google_GetAccessToken() { }
}

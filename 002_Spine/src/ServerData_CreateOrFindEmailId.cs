/*
 * Holds an access token, its expiry value and an id token.
 */
using UnityEngine;

public class ServerData_CreateOrFindEmailId {
	
	public string access_token = string.Empty;
	public int expires_in = 0;
	public string id_token = string.Empty;
	
	public ServerData_CreateOrFindEmailId() { }
	
}

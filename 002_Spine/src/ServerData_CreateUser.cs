/*
 * Holds a single login id string, which stays empty until assigned.
 */
using UnityEngine;
using LitJson;

public class ServerData_CreateUser {
	
	public string loginId = string.Empty;
    
    public ServerData_CreateUser() { }
}

/*
 * Serializable holder for an array of notices and a server time string.
 */
using UnityEngine;
using System;

[Serializable]
public class ServerData_Notice {
	
	public Data_Notice[] noticeList;
	public string serverTime = string.Empty;
	
	public ServerData_Notice() { }
}

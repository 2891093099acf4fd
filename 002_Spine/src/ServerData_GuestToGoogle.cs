/*
 * Serializable type with no fields, only an empty constructor.
 */
using System;
using UnityEngine;
using LitJson;

[Serializable]
public class ServerData_GuestToGoogle {
	
	
	
	public ServerData_GuestToGoogle() { }
}

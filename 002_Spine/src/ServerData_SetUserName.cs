using UnityEngine;
using LitJson;
using System;

// 유저가 원하는 닉네임으로 변경하고 업데이트함. //
[Serializable]
public class ServerData_SetUserName {
	
	public string userName = string.Empty;
	
	
	
	public ServerData_SetUserName() { }
}

using UnityEngine;
using LitJson;
using System;

// 서버로 부터 로그인 상태 정보를 받아옴. //

[Serializable]
public class ServerData_ServerLogin {
	
	public Data_Notice[] noticeList;
	
	public int user_ban = 0;
	public string serverTime = string.Empty;
	public string userName = string.Empty;
	
	// 저장된 저장 값.
	public string savedData = string.Empty;

	public string actionCode = string.Empty;
    
    public ServerData_ServerLogin() { }
	
	/// <summary>
	/// Only the value 1 counts as banned; any other value does not.
	/// </summary>
	public bool isBanUser {
		get {
			return user_ban == 1;
		}
	}
}

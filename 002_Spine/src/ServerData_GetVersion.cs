/*
 * Version data stored as strings. versionCode_int parses the code with int.Parse, which throws on
 * non-numeric text. purchase_code_array splits on ';', so "a;b" gives two entries.
 */
using UnityEngine;
using LitJson;
using System;

[Serializable]
public class ServerData_GetVersion  {
	
	public string market = string.Empty;
	public string versionCode = string.Empty;
	public string version = string.Empty;
	public string link = string.Empty;
	public string purchase_code = string.Empty;
	
	public int versionCode_int {
		get {
			return int.Parse(versionCode);
		}
	}
	
	public string[] purchase_code_array {
		get {
			return purchase_code.Split(';');
		}
	}
}

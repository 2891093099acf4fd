/*
 * Base response holding three integer status fields that several response types inherit.
 */
using System;
using UnityEngine;

[Serializable]
public class Response_BanInfo {
	public int user_ban;
	public int anotherDeviceOn;
	public int versionCode;
}

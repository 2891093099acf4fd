/*
 * Save response with only the inherited status fields and no fields of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class Response_SaveGame2 : Response_BanInfo {
	
}

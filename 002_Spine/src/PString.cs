using UnityEngine;

/// <summary>
/// 문자열을 관리해줍니다.
/// </summary>
public class PString
{

}

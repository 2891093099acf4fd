using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Layer 관리를 위한 클래스
/// 오브젝트 이름으로 Transform을 읽을 수 있다.
/// 관리되는 리스트는 static Dictionary이다.
/// 
/// </summary>
public class PTransformHolder : MonoBehaviour
{
    /// <summary>
    /// Static, so entries outlive scene loads until the owning object is destroyed.
    /// </summary>
    static Dictionary<string, Transform> mHolder = new Dictionary<string, Transform>();

    void Awake()
    {
        // Keyed by GameObject name. The first object with a given name wins, and later ones with
        // the same name are not stored.
        if (mHolder.ContainsKey(name) == false)
        {
            mHolder.Add(name, transform);
        }
        else
        {
        }
    }

    void OnDestroy()
    {
        if (mHolder.ContainsKey(name))
        {
            mHolder.Remove(name);
        }
        else
        {
        }
    }

    /// <summary>
    /// Layer가 파괴되었으면 null을 돌려준다.
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public static Transform GetTransform(string _name)
    {

        if (mHolder.ContainsKey(_name))
        {
            return mHolder[_name];
        }

        return null;
    }

}

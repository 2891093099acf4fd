/*
 * Registers each instance's transform under its pointName in a static dictionary, so tutorial code
 * can find on-screen positions by name through Get.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialTarget : MonoBehaviour
{
    public string pointName = string.Empty;

    static Dictionary<string, Transform> sDic = new Dictionary<string, Transform>();

    void Awake()
    {
        // When two targets share a name, the first to wake keeps the entry.
        if(sDic.ContainsKey(pointName))
        {
            return;
        }
        else
        {
            sDic.Add(pointName, transform);
        }
    }

    void OnDestroy()
    {
        if(sDic.ContainsKey(pointName))
        {
            sDic.Remove(pointName);
        }
    }

    public static Transform Get(string _pointName)
    {
        // The dictionary indexer throws KeyNotFoundException for a name that is not registered.
        return sDic[_pointName];
    }
}

/*
 * Empty MonoBehaviour; its Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiHeros : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        
    }
}

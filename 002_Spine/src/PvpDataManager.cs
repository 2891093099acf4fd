/*
 * Declares a MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class PvPDataManager : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}

/*
 * Shows goActive and hides goInactive when passed true, and the reverse when passed false.
 */
using UnityEngine;

public class AntOnOff : MonoBehaviour {

    public GameObject goActive;
    public GameObject goInactive;

    public void SetOnOff(bool _b)
    {
        goActive.SetActive(_b);
        goInactive.SetActive(!_b);
    }
}

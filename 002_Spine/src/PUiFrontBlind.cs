/*
 * Shows or hides this overlay object and registers or removes its empty Dumi handler with PBackKey
 * at a given depth.
 */
using UnityEngine;

public class PUiFrontBlind : MonoBehaviour
{
    public PUiFrontBlind()
    {
    }

    public void Active(int _depth)
    {
        PBackKey.ins.AddOnClose(_depth, Dumi);
        gameObject.SetActive(true);
    }

    public void InActive()
    {
        PBackKey.ins.RemoveOnClose(Dumi);
        gameObject.SetActive(false);
    }

    public void Dumi()
    {

    }
}

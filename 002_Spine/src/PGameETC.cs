/*
 * Lazily created singleton whose GameObject named ETC serves as a shared parent transform. The
 * first access to ins creates it, as PGameTimer.Create does.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class PGameETC : MonoBehaviour
{
    static PGameETC mIns;

    public Transform tn
    {
        get; private set;
    }

    public static PGameETC ins
    {
        get
        {
            if (mIns == null)
            {
                var _go = new GameObject("ETC");
                mIns = _go.AddComponent<PGameETC>();
                mIns.tn = _go.transform;
            }
            return mIns;
        }
    }
}

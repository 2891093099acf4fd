using UnityEngine;

/// <summary>
/// Destroys its GameObject after the delay; DelayKill() uses delayTime.
/// </summary>
public class DelayDestroy : MonoBehaviour
{
    public float delayTime = 3f;

    public void DelayKill()
    {
        DelayKill(delayTime);
    }

    public void DelayKill(float _seconds)
    {
        Destroy(gameObject, _seconds);
    }
}

using System.Collections;
using UnityEngine;

/// <summary>
/// Switches the particles' emission off after the first delay, so they fade out, and destroys the
/// object after the second.
/// </summary>
public class PParticleDestroyManual : MonoBehaviour
{
    public void DelayDestroy(float _delayEmissionOff, float _delayDestroy)
    {
        StartCoroutine(CoDelayDestroy(_delayEmissionOff, _delayDestroy));
    }

    IEnumerator CoDelayDestroy(float _delayEmissionOff, float _delayDestroy)
    {
        if (_delayEmissionOff > 0f)
        {
            yield return new WaitForSeconds(_delayEmissionOff);
        }
        PUtil.OffAllEmission(transform);
        Destroy(gameObject, _delayDestroy);
    }
}

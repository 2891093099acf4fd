/*
 * Sets target active or inactive through coroutines. Active and InActive each restart only their
 * own pending coroutine, so a pending show and a pending hide can both run, and the one finishing
 * later wins. InActiveNow cancels both and hides at once.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Turns its target (the particle it holds) on and off after delays; Active() uses delayActive.
/// </summary>
public class DelayActive : MonoBehaviour
{
    public GameObject target;
    public float delayActive = 0f;

    Coroutine mCoActive;
    Coroutine mCoInActive;

    public void Active()
    {
        Active(delayActive);
    }

    public void Active(float _delay)
    {
        if (mCoActive != null) StopCoroutine(mCoActive);
        mCoActive = StartCoroutine(CoSetActive(_delay, true));
    }

    public void InActive(float _delay)
    {
        if (mCoInActive != null) StopCoroutine(mCoInActive);
        mCoInActive = StartCoroutine(CoSetActive(_delay, false));
    }

    public void InActiveNow()
    {
        StopAllCoroutines();
        mCoActive = null;
        mCoInActive = null;
        target.SetActive(false);
    }

    IEnumerator CoSetActive(float _delay, bool _active)
    {
        // With a delay of zero or less, the coroutine completes inside StartCoroutine, so the
        // change happens during the call.
        if (_delay > 0f)
        {
            yield return new WaitForSeconds(_delay);
        }
        target.SetActive(_active);
    }
}

/*
 * Plays a one-shot "play" animation on the body. BringIn activates the object, stores the callback
 * and starts a routine that waits 0.1 seconds, plays the clip and polls each frame until it stops.
 * It then hides the object and runs the callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class UiLanroTorCI : MonoBehaviour
{
    public static UiLanroTorCI ins { get; private set; }

    public Transform mBody;
    private Animation mAnimation;

    Action mOnEndBringIn;

    private void Awake()
    {
        ins = this;
        mBody.gameObject.SetActive(true);
        mAnimation = mBody.GetComponent<Animation>();
        gameObject.SetActive(false);
    }
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }
    public void BringIn(Action _onDissMiss)
    {
        gameObject.SetActive(true);
        mOnEndBringIn = _onDissMiss;
        StartCoroutine(BringInRoutine());
    }
    IEnumerator BringInRoutine()
    {
        yield return new WaitForSeconds(0.1f);
        mAnimation.Play("play");
        while (mAnimation.isPlaying)
        {
            yield return null;
        }
        // Deactivation stops this object's coroutines only at their next yield, so the callback
        // below still runs.
        gameObject.SetActive(false);
        if (mOnEndBringIn != null)
        {
            mOnEndBringIn();
        }
    }
}

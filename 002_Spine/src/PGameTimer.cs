/*
 * One-shot countdown component that calls onFinished with its id after a delay, on scaled or real
 * time, and by default destroys itself. Create parents it under PGameETC, and CountDown can be
 * called again to restart, stopping the running coroutine. remain and remainTime read the saved
 * end time, so they need no per-frame update.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;


public class PGameTimer : MonoBehaviour
{
    public Action<int> onFinished;

    bool mRealTime;

    float mMaxTime;
    float mEndTime;

    float mInterval;
    bool mAutoKill = true;


    public static PGameTimer Create(int _id, float _time, float _fullTime, bool _realTime, Action<int> _onFinished, bool _autoKill = true)
    {
        var _go = new GameObject("GameTimer");
        _go.transform.SetParent(PGameETC.ins.tn);
        var _script = _go.AddComponent<PGameTimer>();

        _script.CountDown(_id, _time, _fullTime, _realTime, _onFinished, _autoKill);
        return _script;
    }

    public bool isActive { get; private set; } = false;

    public int id { get; private set; }

    public float remain
    {
        get
        {
            // Fraction left is measured against _fullTime, not the interval: for a 3 s timer with
            // a full time of 10, this reads 0.3 right after start.
            if (mRealTime)
                return Mathf.Clamp01((mEndTime - Time.realtimeSinceStartup) / mMaxTime);
            else
                return Mathf.Clamp01((mEndTime - Time.time) / mMaxTime);
        }
    }

    public float remainTime
    {
        get
        {
            if (mRealTime)
                return Mathf.Max(0, mEndTime - Time.realtimeSinceStartup);
            else
                return Mathf.Max(0, mEndTime - Time.time);
        }
    }

    public void CountDown(int _id, float _time, float _fullTime, bool _realTime, Action<int> _onFinished, bool _autoKill)
    {
        // Restarting stops the old coroutine so only one finish callback fires.
        if (isActive)
        {
            StopAllCoroutines();
        }
        else
        {
            isActive = true;
        }

        mAutoKill = _autoKill;
        onFinished = _onFinished;
        mRealTime = _realTime;
        mMaxTime = _fullTime;

        mInterval = _time;
        id = _id;
        if (mRealTime)
        {
            mEndTime = Time.realtimeSinceStartup + mInterval;
        }
        else
        {
            mEndTime = Time.time + mInterval;
        }
        StartCoroutine(CountDownRoutine(_time));
    }

    public void Kill()
    {
        isActive = false;
        StopAllCoroutines();
        // Destroys immediately, unlike the deferred Destroy at the end of the routine.
        DestroyImmediate(gameObject);
    }

    IEnumerator CountDownRoutine(float _time)
    {
        if (mRealTime)
        {
            yield return new WaitForSecondsRealtime(_time);
        }
        else
        {
            yield return new WaitForSeconds(_time);
        }

        // isActive clears before the callback, and mAutoKill is read after it, so a handler that
        // restarts the timer decides whether the object is destroyed.
        isActive = false;
        if (onFinished != null)
            onFinished(id);

        if (mAutoKill)
        {
            Destroy(this.gameObject);
        }
    }
}

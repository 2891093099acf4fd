/*
 * Plain-class state holder keyed by int. ChangeState runs the previous state's exit callback once,
 * then moves current into pirevousState and stores the new exit callback.
 */
using System;
using UnityEngine;


public class PFSM2<T>
{
    Action mOut;
    public int pirevousState = 0;
    public int currentState = 0;
    bool mLockChangeState = false;

    public void ForceOut()
    {
        if (mOut != null)
        {
            mOut();
            mOut = null;
        }
    }

    private void OnDestroy()
    {
        ForceOut();
    }

    public void ChangeState(int _nextState, Action _out)
    {
        if (mLockChangeState)
        {
            return;
        }
        // Nested calls from inside the exit callback are ignored.
        mLockChangeState = true;
        if (mOut != null)
        {
            mOut();
            mOut = null;
        }

        mLockChangeState = false;

        this.pirevousState = this.currentState;
        this.currentState = _nextState;
        mOut = _out;
    }

}

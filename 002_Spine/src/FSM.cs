/*
 * Keeps the current and previous EState plus an enter and exit callback for each registered state.
 * In runs the old state's exit with the next state and switches. It then runs the new state's
 * enter with the previous state and a payload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FSM : MonoBehaviour
{
    public string fsmName = "";
    public EState preState { get; private set; } = EState.NONE;
    public EState curState { get; private set; } = EState.NONE;

    Dictionary<EState, Action<EState, object>> mDicIn = new Dictionary<EState, Action<EState, object>>();
    Dictionary<EState, Action<EState>> mDicOut = new Dictionary<EState, Action<EState>>();

    public void AddState(EState _state, Action<EState, object> _in, Action<EState> _out)
    {
        // Adding a state again replaces both of its callbacks; null callbacks are allowed and
        // skipped.
        mDicIn[_state] = _in;
        mDicOut[_state] = _out;
    }

    public void In(EState _next, object _o = null)
    {
        Action<EState> _out;
        if (mDicOut.TryGetValue(curState, out _out) && _out != null)
        {
            _out(_next);
        }

        // preState is set before the enter callback runs, so that callback receives the state just
        // left. Calling In with the current state runs its exit and enter again.
        preState = curState;
        curState = _next;

        Action<EState, object> _in;
        if (mDicIn.TryGetValue(_next, out _in) && _in != null)
        {
            _in(preState, _o);
        }
    }
}

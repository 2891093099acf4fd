/*
 * Holds a previous and a current state plus one exit callback for the current state. Each
 * ChangeState runs and clears the pending exit callback before recording the new state, and
 * ForceOut runs it early.
 */
using System;
using UnityEngine;


public class PFSM : MonoBehaviour
{
    Action mOut;
    public EState preState = EState.NULL;
    public EState currentState = EState.NULL;
    bool mLockChangeState = false;

    /// <summary>
    /// active inactive 에서 사용시 주의 - 명시적으로 처리하세요
    /// Awake Start 에서 값 할당하시거나 MonoBehavior PGFSM.Get 해서 쓰세요
    /// </summary>
    public static PFSM Get(GameObject _go, bool _debugPrint = false)
    {
        // Adds a new component on every call, so repeat calls on one object give separate
        // machines.
        var _m = _go.AddComponent<PFSM>();
        return _m;
    }

    protected virtual void Awake()
    {
        this.preState = EState.NULL;
        this.currentState = EState.NULL;
    }

    public void ForceOut()
    {
        if (mOut != null)
        {
            mOut();
            mOut = null;
        }
    }

    public void ChangeState(EState _nextState, Action _out = null)
    {
        if (mLockChangeState)
        {
            return;
        }
        // Blocks re-entry: a ChangeState called from inside the exit callback returns without
        // effect.
        mLockChangeState = true;

        if (mOut != null)
        {
            mOut();
            mOut = null;
        }

        mLockChangeState = false;

        this.preState = this.currentState;
        this.currentState = _nextState;
        mOut = _out;
    }

}

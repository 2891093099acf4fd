/*
 * Keeps a list of GameEventDelegate listeners with no duplicates and calls each one with an
 * EAction and an optional payload. Add skips a delegate already present and Rev removes one.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionNotice : MonoBehaviour {
    private List<GameEventDelegate> mEvents = new List<GameEventDelegate>();

    public void Add(GameEventDelegate _e) {
        if (false == mEvents.Contains(_e)) {
            mEvents.Add(_e);
        }
    }

    public void Rev(GameEventDelegate _e) {
        if (mEvents.Contains(_e)) {
            mEvents.Remove(_e);
        }
    }
    
    public void Notify(EAction _event, object _o = null) {
        // Notify loops over a copy, so a listener that calls Add or Rev during Notify does not
        // change the current pass.
        List<GameEventDelegate> temp = new List<GameEventDelegate>(this.mEvents);
        for (int i = 0; i < temp.Count; ++i) {
            temp[i](_event, _o);
        }
    }
    
    public int listenerCount {
        get { return mEvents.Count; }
    }
}

/*
 * Queues popup-opening actions and runs them one at a time, every half second of real time,
 * whenever no popup from PPopupSystem is showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupManager : MonoBehaviour {

    public static PopupManager ins { get; private set; }

    private void Awake() {
        ins = this;
    }
    private void OnDestroy() {
        ins = null;
    }


    List<System.Action> mListFunc = new List<System.Action>();

    public void Cancel( System.Action _fun ) {
        mListFunc.Remove( _fun );
    }

    public void ShowNext( System.Action _func ) {

        // The same delegate is queued at most once.
        if ( !mListFunc.Contains( _func ) )
            mListFunc.Add( _func );

        StartShowNext();
    }

    bool mActive;
    private void StartShowNext() {
        // A single routine serves the queue; mActive goes false only when the routine finds the
        // queue empty and ends.
        if ( !mActive ) {
            mActive = true;

            StopAllCoroutines();
            StartCoroutine( ShowNextRoutine() );
        }
    }
    IEnumerator ShowNextRoutine() {
        while ( true ) {
            yield return new WaitForSecondsRealtime( 0.5f );

            if ( PPopupSystem.anyPopupActive ) continue;

            if ( mListFunc.Count > 0 ) {
                var _func = mListFunc[0];
                mListFunc.RemoveAt( 0 );

                if( _func != null )
                    _func();
            }
            else {
                mActive = false;
                yield break;
            }
        }
    }

}

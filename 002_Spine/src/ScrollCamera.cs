/*
 * Moves the camera rig toward the x midpoint between the first player hero and the first enemy
 * hero. Start_FocusBattle runs the tracking loop, Stop_FocusBattle ends it, and the CanUseSkill
 * checks read the target it publishes.
 */
using System.Collections;
using UnityEngine;

public class ScrollCamera : MonoBehaviour {
    public float scrollSpeed = 1f;

    //================================================.
    // custom.
    //================================================.

    public static ScrollCamera ins { get; private set; }

    void Awake() {
        ins = this;
    }

    void OnDestroy() {
        if ( ins == this ) {
            ins = null;
        }
    }

    // ---------------------------------

    public void Start_FocusBattle() {
        // Stops the old loop first so that only one tracking coroutine runs.
        StopAllCoroutines();
        StartCoroutine( Update_FocusBattle() );
    }

    public bool isCenterPos { get; private set; }
    public Vector3 targetPosition { get; private set; }

    // 같은 선에 스킬이 사용할 수 있는지.
    public bool CanUseSkill(float _x) {
        // Requires both heroes to be tracked and x to lie within 8 units of the target, so target
        // 10 accepts 2..18.
        if ( !isCenterPos ) {
            return false;
        }
        if ( Mathf.Abs(targetPosition.x - _x) > 8f ) {
            return false;
        }
        return true;
    }

    public bool CanUseSkill2(float _x) {
        if ( !isCenterPos ) {
            return false;
        }
        // Same check with 7.5 units, so x 18 passes CanUseSkill but fails here.
        if ( Mathf.Abs(targetPosition.x - _x) > 7.5f ) {
            return false;
        }
        return true;
    }

    IEnumerator Update_FocusBattle() {
        float _a = 0f;
        float _b = 0f;

        // These flags only ever turn true, so a hero once seen keeps contributing its last x.
        bool _activeA = false;
        bool _activeB = false;

        while( true ) {
            yield return new WaitForSeconds( 0.02f );

            var _player = IxvedexUnit.GetFirstHeroInPlayer() as HeroUnit;
            var _enem = IxvedexUnit.GetFirstHeroInEnemy() as HeroUnit;

            if ( _player != null && _player.isLive_canTarget) {
                _a = _player.tn.position.x;
                _activeA = true;
            }
            if ( _enem != null && _enem.isLive_canTarget) {
                _b = _enem.tn.position.x;
                _activeB = true;
            }

            float _x = 0f;

            if ( _activeA && _activeB ) {
                isCenterPos = true;
                _x = ( _a + _b ) * 0.5f;
            }
            else if ( _activeA ) {
                isCenterPos = false;
                _x = _a;
            }
            else if ( _activeB ) {
                isCenterPos = false;
                _x = _b;
            }

            // If neither hero has been seen yet, the target stays at x 0.
            targetPosition = new Vector3( _x, 0, 0 );

            // While locked, the target still updates but the camera does not move.
            if ( GameLock.ins.lock_scrollCamera.isLock ) {
                continue;
            }

            // Each tick closes deltaTime * scrollSpeed of the gap, e.g. 0.016 * 1 = 1.6%.
            transform.position = Vector3.Lerp( transform.position, targetPosition, Time.deltaTime * scrollSpeed );
        }
    }

    public void Stop_FocusBattle() {
        StopAllCoroutines();
    }

    public void ResetPosition() {
        transform.position = Vector3.zero;
    }
}

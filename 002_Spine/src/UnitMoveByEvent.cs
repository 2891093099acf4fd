/*
 * Walks a hero's tn transform, one frame at a time, toward either a fixed point or its current
 * target unit, playing the move animation, and on arrival switches the main state machine to
 * HERO_IDLE. Play sets isMoveByEvent and starts the coroutine, and Stop clears the flag and
 * cancels it; arrival alone leaves the flag set. The unit property must be assigned before Play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitMoveByEvent : MonoBehaviour {
    enum ETargetType {
        Position,
        Target
    }

    private ETargetType mTargetType;
    private Vector3 mTargetPosition;

    public HeroUnit unit { get; set; }

    public void Init() {
    }

    /// <summary>
    /// 지정한 좌표로 이동한다. (사냥터 대기중일때는 타겟이 없어야함)
    /// </summary>
    public void Play(Vector3 _target) {
        mTargetType = ETargetType.Position;
        mTargetPosition = _target;
        unit.isMoveByEvent = true;
        StartCoroutine(CoMoveToTarget());
    }

    public void Play() {
        // No position is stored in this mode: the coroutine re-reads unit.targetUnit every frame,
        // so it must stay non-null for the whole move.
        mTargetType = ETargetType.Target;
        unit.isMoveByEvent = true;
        StartCoroutine(CoMoveToTarget());
    }

    IEnumerator CoMoveToTarget() {

        unit.unitAnimator.AnimMove();
        Transform _tn = unit.tn;

        //이동 중 좌우 확인
        if (mTargetType == ETargetType.Target) {
            unit.ChangeDirection(unit.targetUnit.tn.position);
        }
        else {
            unit.ChangeDirection(mTargetPosition);
        }

        //멈추는 거리 체크
        float _stopDist = 0.1f;
        if (mTargetType == ETargetType.Target) {
            //상대 몸체 + 내 몸체 + 거리를 체크
            _stopDist = unit.bodySize * 2 + unit.targetToHuman.bodySize;
        }

        while (true) {
            //이동
            if (mTargetType == ETargetType.Target) {
                // While paused (timeScale 0) unscaled time keeps the unit walking; otherwise
                // scaled time follows game speed. Each frame moves at most moveSpeed units per
                // second and MoveTowards never overshoots.
                if (Time.timeScale == 0) {
                    _tn.position = Vector3.MoveTowards(_tn.position, unit.targetUnit.tn.position, Time.unscaledDeltaTime * unit.unitInfo.moveSpeed);
                }
                else {
                    _tn.position = Vector3.MoveTowards(_tn.position, unit.targetUnit.tn.position, Time.deltaTime * unit.unitInfo.moveSpeed);
                }
            }
            else {
                if (Time.timeScale == 0) {
                    _tn.position = Vector3.MoveTowards(_tn.position, mTargetPosition, Time.unscaledDeltaTime * unit.unitInfo.moveSpeed);
                }
                else {
                    _tn.position = Vector3.MoveTowards(_tn.position, mTargetPosition, Time.deltaTime * unit.unitInfo.moveSpeed);
                }
            }

            //도착 체크 & 끝
            float _dist = 0;
            if (mTargetType == ETargetType.Target) {
                _dist = (_tn.position - unit.targetUnit.tn.position).sqrMagnitude;
            }
            else {
                _dist = (_tn.position - mTargetPosition).sqrMagnitude;
            }

            // On arrival the loop breaks so the coroutine ends after handing control to the state
            // machine.
            if (_dist <= _stopDist) {
                unit.mainFSM.In(EState.HERO_IDLE);
                break;
            }
            yield return null;
        }
    }


    public void Stop() {
        unit.isMoveByEvent = false;
        // This cancels every coroutine running on this component, not only the move.
        StopAllCoroutines();
    }
}

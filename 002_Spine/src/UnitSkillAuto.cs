using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Repeatedly tries the hero's skill while running, without checking targets first.
/// </summary>
public class UnitSkillAuto : MonoBehaviour {

    HeroUnit mUnit;

    public void Init(HeroUnit _unit) {
        mUnit = _unit;
    }

    /// <summary>
    /// Does nothing when the hero has no skill player, so Stop has no coroutine to end.
    /// </summary>
    public void Play(EState _preState) {
        if (mUnit.fsmSkillPlayer != null) {
            StartCoroutine(PlayRoutine());
        }
    }

    IEnumerator PlayRoutine() {
        //첫 스킬 좀 늦게 하기
        yield return new WaitForSeconds(0.5f);

        while (true) {
            //스킬을 쓸 수 있는지 확인
            if (mUnit.CanUseSkill_WithOutTargetCheck(true) == eGameMessage.Success) {
                mUnit.UseSkill();
            }

            //지연후 체크
            if (GameInfo.gameMode == GameMode.PvP) {
                yield return new WaitForSeconds(1);
            }
            else {
                yield return new WaitForSeconds(Random.Range(1.5f, 3f));//스킬 사용 텀 (방치형임으로 퍼포먼스 문제 있을 수 있음)
            }
        }
    }

    public void Stop(EState _next) {
        StopAllCoroutines();
    }
}

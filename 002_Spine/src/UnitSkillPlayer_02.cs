/*
 * Plays an attack animation, waits attackReady seconds and then half a second more, plays the clip
 * twice and returns the hero to HERO_THINK. Skill effects are applied separately on the Spine
 * events. A hero that cannot fight goes straight to HERO_THINK.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_02 : UnitSkillPlayer {
    public AudioClip            clipBomb;
    public float                attackReady = 1;



    protected override void OnSkillNow() {
        base.OnSkillNow();
        // No target check here; SkillNow itself does nothing when there is no target.
        SkillNow();
    }
    protected override void OnSkillEnd() {
        base.OnSkillEnd();
        //연속공격이면 다음 공격 스킬...
        SkillNow();
    }

    public override void Play() {
        base.Play();

        StartCoroutine(CoAction());
    }
    public override void Stop() {
        base.Stop();
        StopAllCoroutines();


        // Stop also releases the camera focus, so an interrupted attack does not leave the camera
        // on this unit.
        PGameCam.ins.FocusOut(unit);
    }

    IEnumerator CoAction() {
        //지자체는 공격후 think하는 상태로 전환한다.
        if (!unit.CanFight()) {
            unit.mainFSM.In(EState.HERO_THINK);
            yield break;
        }
        unit.lockAnimation          = true;
        unit.unitAnimator.AnimAttack();
        //줌인 기능은 없앤다.
        yield return new WaitForSeconds(attackReady);
        PSoundManager.ins.PlayEffect_Mix(clipBomb);
        unit.lockAnimation          = false;
        PSoundManager.ins.PlayEffect_Mix(clipBomb);
        yield return new WaitForSeconds(0.5f);
        PGameCam.ins.FocusOut(unit);
        unit.mainFSM.In(EState.HERO_THINK);
    }
}

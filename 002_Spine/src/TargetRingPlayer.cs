/*
 * Spawns a target-ring effect at a point computed from the hero's first skill targets, keeps the
 * one live instance, and hands it to a delayed-destroy component when stopped. PlayTargetRing must
 * run before StopTargetRingEffect has anything to release, and the static GetPosition turns an
 * effect-position kind into a world point.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetRingPlayer : MonoBehaviour {
    [Header("타겟링")]
    public GameObject resTargetring;
    GameObject mHoldTargetringEffect;
    public Vector3 lastTargetRingPoint; //T POSE에서 뼈의 잘못된 계산을 방지하기 위하여
    public EEffectPositionType targetRingEffectPosition = EEffectPositionType.ENEMY_BOTTOM;


    public void PlayTargetRing(HeroUnit _heroUnit) {
        //타겟팅 위치를 저장
        lastTargetRingPoint = GetPosition(_heroUnit, _heroUnit.fsmSkillPlayer.GetFirstTargets(), targetRingEffectPosition);

        //캐스팅 이동 타겟팅은 직접 만들어주어야한다.
        if (resTargetring != null) {
            mHoldTargetringEffect = GameObject.Instantiate(resTargetring);
            mHoldTargetringEffect.transform.position = lastTargetRingPoint;
            mHoldTargetringEffect.SetActive(true);
        }
    }

    //Casting 중지단에서 콜드미스를 하여 C# nullexception 문제가 발생함... 스텝바이스텝으로 세팅하여... 이 스크립트로 분리함..
    public void StopTargetRingEffect(float _delayEmission, float _delayDestroy = 2f) {
        if (mHoldTargetringEffect != null) {
            mHoldTargetringEffect.AddComponent<PParticleDestroyManual>().DelayDestroy(_delayEmission, _delayDestroy);
            // Clearing the reference makes a second stop call do nothing; from here the object
            // belongs to PParticleDestroyManual.
            mHoldTargetringEffect = null;
        }
    }


    /// <summary>
    /// 타겟팅 위치 계산
    /// </summary>
    public static Vector3 GetPosition(HeroUnit _heroUnit, List<Unit> _targets, EEffectPositionType _type) {
        // LAST_TARGETRING reads the point kept by the hero's fsmSkillCasting, not this component's
        // own field. Unlisted kinds fall through to the hero's root transform, which can differ
        // from tn used for BOTTOM.
        switch (_type) {
            case EEffectPositionType.ENEMY_CENTER:
            return Unit.AveragePositionCenter(_targets);
            case EEffectPositionType.ENEMY_BOTTOM:
            return Unit.AveragePositionForTargetRing(_targets);
            case EEffectPositionType.CHEST:
            return _heroUnit.boneChest.position;
            case EEffectPositionType.HAND:
            return _heroUnit.boneMainHand.position;
            case EEffectPositionType.LAST_TARGETRING:
            return _heroUnit.fsmSkillCasting.lastTargetRingPoint;
            case EEffectPositionType.BOTTOM:
            return _heroUnit.tn.position;
        }
        return _heroUnit.transform.position;
    }
}

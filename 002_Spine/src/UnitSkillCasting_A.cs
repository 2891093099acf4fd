/*
 * Runs a hero's timed casting phase before a skill. It locks target changes and animation, shows
 * an aim particle, a casting effect and a target ring at points taken from the first skill
 * targets, counts down a UI gauge, then removes the effects and moves the main state machine to
 * HERO_SKILL. Stop always undoes the hero flags and announces casting end; mSafeStop tells it
 * whether the countdown already finished and cleaned up, so only an interrupted cast has its
 * coroutine stopped and its effects released there. Init must supply the hero before Play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillCasting_A : MonoBehaviour {
    public HeroUnit mHeroUnit;
    public bool mSafeStop;
    public UiItemUnitCasting mUiCasting;

    public GameObject particleObject;

    [Header("캐스팅 이펙트")]
    public GameObject resCastingEffect;
    GameObject mHoldCastingEffect;
    /// <summary>
    /// Set each time the casting effect plays, even if no effect prefab is assigned.
    /// </summary>
    public Vector3 lastCastingEffectPoint { get; private set; }
    public EEffectPositionType castingEffectPosition = EEffectPositionType.ENEMY_CENTER;

    [Header("타겟링")]
    public GameObject resTargetring;
    GameObject mHoldTargetringEffect;
    public Vector3 lastTargetRingPoint; //T POSE에서 뼈의 잘못된 계산을 방지하기 위하여
    public float delayEmissionOffTargetring;
    public EEffectPositionType targetRingEffectPosition = EEffectPositionType.ENEMY_BOTTOM;
    public float delayDestroyTargetRing = 2f;



    public void Init(HeroUnit _heroUnit) {
        mHeroUnit = _heroUnit;
    }

    public void Play() {
        // Paired with UnLockSkillTargetChange in Stop.
        mHeroUnit.LockSkillTargetChange();
        // Reset on every cast so Stop treats the cast as interrupted until the countdown
        // completes.
        mSafeStop = false;

        mHeroUnit.lockAnimation = true;
        mHeroUnit.unitAnimator.AnimCasting();
        mHeroUnit.isCasting1 = true;
        mHeroUnit.isSkillProcess = true;
        mHeroUnit.actionNotice.Notify(EAction.HERO_SKILL_CASTING_START);
        StartCoroutine(PlayRoutine());
    }

    IEnumerator PlayRoutine() {
        //파티클 - 조준이펙트
        if (particleObject != null) {
            particleObject.SetActive(true);
        }
        
        //조준 캐스팅 이펙트 플레이
        PlayCastingEffect();

        //타겟링 플레이
        PlayTargetRing();

        //공격 캐스팅 게이지..
        float _castingTime = IxvedexHero.GetCastingTime(mHeroUnit.unitCode, mHeroUnit.unitRating);
        mUiCasting = UiField.ins.GetUiItemUnitCasting();
        mUiCasting.Show(_castingTime, mHeroUnit.tn.position);
        float _remainTime = _castingTime;
        // Counts down in scaled time, so the gauge halts while timeScale is 0. A 1.5 s cast at 60
        // fps takes about 90 frames; the loop ends on the first frame the remainder reaches zero
        // or below, so the last gauge value can be slightly negative.
        while (true) {
            _remainTime -= Time.deltaTime;
            mUiCasting.UpdateGauge(_remainTime);
            if (_remainTime <= 0) {
                break;
            }
            yield return null;
        }
        //파티클 - 조준이펙트
        if (particleObject != null) {
            particleObject.SetActive(false);
        }

        //기존껀 없앤다.
        mUiCasting.Stop();
        mUiCasting = null;
        StopCastingEffect();
        StopTargetRingEffect(delayEmissionOffTargetring, delayDestroyTargetRing);

        // Set before the state change so that, if Stop runs afterwards, it skips the
        // interrupted-cast cleanup already done here.
        mSafeStop = true;
        mHeroUnit.mainFSM.In(EState.HERO_SKILL);
    }

    public void Stop() {
        mHeroUnit.UnLockSkillTargetChange();
        mHeroUnit.isCasting1 = false;
        mHeroUnit.isSkillProcess = false;
        mHeroUnit.lockAnimation = false;
        mHeroUnit.actionNotice.Notify(EAction.HERO_SKILL_CASTING_END);

        // Only an interrupted cast gets here; the ring is released with no emission delay, unlike
        // the finished path which uses delayEmissionOffTargetring.
        if (mSafeStop == false) {
            StopAllCoroutines();
            mHeroUnit.ChangeLayerToBase();
            if (mUiCasting != null) {
                mUiCasting.Stop();
            }

            //파티클 - 조준이펙트
            if (particleObject != null) {
                particleObject.SetActive(false);
            }

            mUiCasting = null;
            StopCastingEffect();
            StopTargetRingEffect(0f, delayDestroyTargetRing);


        }
    }

    /// <summary>
    /// The position is recorded even when resCastingEffect is null.
    /// </summary>
    void PlayCastingEffect() {
        //타겟팅 저장
        lastCastingEffectPoint = GetPosition(mHeroUnit, mHeroUnit.fsmSkillPlayer.GetFirstTargets(), castingEffectPosition);

        //캐스팅 이동 타겟팅은 직접 만들어주어야한다.
        if (resCastingEffect != null) {
            mHoldCastingEffect = GameObject.Instantiate(resCastingEffect);
            mHoldCastingEffect.transform.position = lastCastingEffectPoint;
            mHoldCastingEffect.SetActive(true);
        }
    }
    void StopCastingEffect() {
        //캐스팅 이동 타겟팅은 직접 만들어주어야한다.
        if (mHoldCastingEffect != null) {
            // Emission is switched off first so live particles can fade, and the object itself is
            // removed two seconds later.
            PUtil.OffAllEmission(mHoldCastingEffect.transform);
            mHoldCastingEffect.AddComponent<DelayDestroy>().DelayKill(2);
            mHoldCastingEffect = null;
        }
    }


    /// <summary>
    /// 타겟팅 위치 계산
    /// </summary>
    public static Vector3 GetPosition(HeroUnit _heroUnit, List<Unit> _targets, EEffectPositionType _type) {
        // LAST_TARGETRING reads the hero's fsmSkillCasting, which need not be this instance;
        // unlisted kinds give the hero's root transform.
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

    /// <summary>
    /// Only HAND and BOTTOM map to a transform, so callers must handle null for every other kind;
    /// BOTTOM gives the root transform, not tn.
    /// </summary>
    public static Transform GetTransform(HeroUnit _heroUnit, EEffectPositionType _type) {
        switch (_type) {
            case EEffectPositionType.HAND:
            return _heroUnit.boneMainHand;
            case EEffectPositionType.BOTTOM:
            return _heroUnit.transform;
        }
        return null;
    }


    void PlayTargetRing() {
        //타겟팅 위치를 저장
        lastTargetRingPoint = GetPosition(mHeroUnit, mHeroUnit.fsmSkillPlayer.GetFirstTargets(), targetRingEffectPosition);

        //캐스팅 이동 타겟팅은 직접 만들어주어야한다.
        if (resTargetring != null) {
            mHoldTargetringEffect = GameObject.Instantiate(resTargetring);
            mHoldTargetringEffect.transform.position = lastTargetRingPoint;
            mHoldTargetringEffect.SetActive(true);
        }
    }

    //Casting 중지단에서 콜드미스를 하여 C# nullexception 문제가 발생함... 스텝바이스텝으로 세팅하여... 이 스크립트로 분리함..
    void StopTargetRingEffect(float _delayEmission, float _delayDestroy) {
        // Clearing the field means a later stop call does nothing.
        if (mHoldTargetringEffect != null) {
            mHoldTargetringEffect.AddComponent<PParticleDestroyManual>().DelayDestroy(_delayEmission, _delayDestroy);
            mHoldTargetringEffect = null;
        }
    }
}

/*
 * Gives a hero an attack and magic attack bonus while its position matches the leader's position.
 * Init must run first: it binds the target, parents under it, creates a hidden hold particle under
 * the body and subscribes to hero notices. Play checks positions from SKILL_NULL or SKILL_STOP; on
 * a match it enters SKILL_PLAY, shows the particle and adds the bonus. It then rechecks while
 * playing and stops on a mismatch. Stop hides the particle and removes the modifiers and
 * base-change handlers. A reset re-runs Play; a death only hides the particle.
 */
using UnityEngine;


public class Skill_LeaderPositionBonusAtk : Skill
{
    public override ESkill skillId { get { return ESkill.LEADER_BONUS; } }

    public HeroUnit               mTarget;
    public GameObject               particleRes;
    public GameObject               mHoldParticle;
    public EAction                  mCurState       = EAction.SKILL_NULL;
    public BigInt                   mDamagePlus     = 0;
    public BigInt                   mMatkValue      = 0;

    public void                     Init(HeroUnit _target)
    {
        base.Init();
        mTarget = _target;
        transform.SetParent(mTarget.transform);
        transform.localPosition = Vector3.zero;
        mHoldParticle = GameObject.Instantiate(particleRes, mTarget.body);
        HideParticle();
        
        // Stop never removes this handler, so a stopped bonus still receives HERO_RESET and can
        // start again.
        mTarget.actionNotice.Add(OnHeroNotice);

    }

    public override void Detach()
    {       
        Stop();
    }

    public void Play()
    {
        if (mCurState == EAction.SKILL_NULL || mCurState == EAction.SKILL_STOP)
        {            
            // Enemy heroes in PvP are matched against the opposing leader from PvpData, and every
            // other case uses the local leader. Without a leader, no bonus applies.
            if (mTarget.unitSide == EUnitSide.Enemy && GameInfo.gameMode == GameMode.PvP)
            {                
                if (PvpData.HasLeader())
                {
                    int leaderPosition = IxvedexLeader.GetPosition(PvpData.enemyLeader);
                    int heroPosition = IxvedexHero.GetPosition(mTarget.unitCode);
                    if (leaderPosition == heroPosition)
                    {
                        mCurState = EAction.SKILL_PLAY;
                        SetParticle();
                        SetDamage(true);
                    }
                    else
                    {
                        Stop();
                    }
                }
                else
                {
                    Stop();
                }
            }
            else
            {
                if (IxvedexLeader.HasLeader())
                {
                    int leaderPosition = IxvedexLeader.GetPosition();
                    int heroPosition = IxvedexHero.GetPosition(mTarget.unitCode);
                    if (leaderPosition == heroPosition)
                    {
                        mCurState = EAction.SKILL_PLAY;
                        SetParticle();
                        SetDamage(true);
                    }
                    else
                    {
                        Stop();
                    }
                }
                else
                {
                    Stop();
                }
            }
        }

        // This block also runs right after a start above. On later calls it drops a bonus whose
        // hero and leader positions no longer match.
        if (mCurState == EAction.SKILL_PLAY)
        {
            if(mTarget.unitSide == EUnitSide.Enemy && GameInfo.gameMode == GameMode.PvP)
            {
                int leaderPosition = IxvedexLeader.GetPosition(PvpData.enemyLeader);
                int heroPosition = IxvedexHero.GetPosition(mTarget.unitCode);
                if (leaderPosition != heroPosition)
                {
                    Stop();
                }
            }
            else
            {
                int leaderPosition = IxvedexLeader.GetPosition();
                int heroPosition = IxvedexHero.GetPosition(mTarget.unitCode);
                if (leaderPosition != heroPosition)
                {
                    Stop();
                }
            }
        }       
    }

    void OnHeroNotice(EAction _e, object _o)
    {
        if (_e == EAction.HERO_RESET)
        {
            Reset();
        }
        else if (_e == EAction.HERO_DEAD)
        {
            // Death hides the particle but leaves the bonus registered and the state in
            // SKILL_PLAY.
            if(mCurState == EAction.SKILL_PLAY)
            {
                // 죽으면 파티클 꺼준다.
                HideParticle();
            }
        }
    }

    void Reset()
    {
        Play();
        // 혹시나, 모드 변경인 경우 파티클 세팅            
        if (mCurState == EAction.SKILL_PLAY)
        {
            SetParticle();
        }

    }

    public override void Stop()
    {
        // Play enters SKILL_PLAY only from SKILL_NULL or SKILL_STOP, so each SetDamage(false) here
        // pairs with exactly one earlier SetDamage(true).
        if (mCurState == EAction.SKILL_PLAY)
        {
            mCurState = EAction.SKILL_STOP;
            HideParticle();
            SetDamage(false);
        }
    }
    void SetParticle()
    {
        // A hero that is off the field keeps the bonus but does not show the particle.
        if (mTarget.isOnField)
        {
            mHoldParticle.SetActive(true);
        }
    }

    void HideParticle()
    {
        mHoldParticle.SetActive(false);
    }

    BigInt GetMatkPlus()
    {
        return mMatkValue;
    }

    BigInt GetAtkPlus()
    {
        return mDamagePlus;
    }
    /// <summary>
    /// Enemies in PvP scale by the enemy leader buff, other units by the rebirth attack bonus; atkBase
    /// 1000 at 20 gives 200.
    /// </summary>
    void CalculateValue()
    {
       
        if(mTarget.unitSide == EUnitSide.Enemy && GameInfo.gameMode == GameMode.PvP)
        {
            mDamagePlus    = (mTarget.unitInfo.atkBase      * PvpData.enemyLeaderBuff) / 100;
            mMatkValue     = (mTarget.unitInfo.matkBase     * PvpData.enemyLeaderBuff) / 100;
        }
        else
        {
            mDamagePlus    = (mTarget.unitInfo.atkBase      * RebirthManager.rebirthAtkUp) / 100;
            mMatkValue     = (mTarget.unitInfo.matkBase     * RebirthManager.rebirthAtkUp) / 100;
        }
    }
    void ResetValue()
    {
        mDamagePlus    = 0;
        mMatkValue     = 0;
    }
    void SetDamage(bool _add)
    {
        if (_add)
        {
            mTarget.unitInfo.onChangedAtkBase  += OnChangedAtkBase;
            mTarget.unitInfo.onChangedMAtkBase += OnChangedMAtkBase;
            // Values are computed before the getters are registered, so the first read sees the
            // current bonus. The base-change handlers keep the values current afterward.
            CalculateValue();
            mTarget.unitInfo.AddPipeAtk_ReCalculate(GetAtkPlus);
            mTarget.unitInfo.AddPipeMatkUpDown_ReCalculate(GetMatkPlus);
        }
        else
        {
            mTarget.unitInfo.onChangedAtkBase  -= OnChangedAtkBase;
            mTarget.unitInfo.onChangedMAtkBase -= OnChangedMAtkBase;
            // Values are zeroed before removal, so anything that still reads the getters gets no
            // bonus.
            ResetValue();
            mTarget.unitInfo.RevPipeAtk_ReCalculate(GetAtkPlus);
            mTarget.unitInfo.RevPipeMatkUpDown_ReCalculate(GetMatkPlus);
        }
    }    
    void OnChangedAtkBase()
    {
        // Either base change recomputes both values, because CalculateValue always sets both
        // attack and magic attack.
        CalculateValue();
    }

    void OnChangedMAtkBase()
    {
        CalculateValue();
    }



}

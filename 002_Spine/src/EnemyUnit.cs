/*
 * Extends HeroUnit with a second FSM holding a single auto-skill state, plus boss handling.
 * InitFSM builds a child UnitSkillAuto and the AutoFsm. Init then enters HERO_SKILL_AUTO_PLAY,
 * whose enter and exit handlers forward to the UnitSkillAuto's Play and Stop. SetBoss records the
 * boss flag and drop gold, then rescales the body and updates the gauge position.
 */
using UnityEngine;

public class EnemyUnit : HeroUnit
{
    [SerializeField]
    private             FSM             mAutoFsm;
    private             UnitSkillAuto   mFsmSkillAuto;
    public      bool                    isScenarioBoss;
    public      BigInt                  bossDropGold = new BigInt(0L);

    protected   override 
    void
    Awake()
    {
        base.Awake();
    }

    protected   override
    void
    InitFSM()
    {
        base.InitFSM();

        InitFSM_Auto();
    }

    public      override
    void
    Init( int _unitCode, int _unitClass, EUnitSide _unitSide )
    {
        base.Init(_unitCode, _unitClass, _unitSide );

        // mAutoFsm and its HERO_SKILL_AUTO_PLAY state are created in InitFSM_Auto, so that must
        // have run before this call. The unit itself is passed as the state's argument.
        mAutoFsm.In( EState.HERO_SKILL_AUTO_PLAY, this );
    }

    private
    void
    Init_Pipe_LeaderBonusAtk()
    {
        if ( GameInfo.gameMode != GameMode.PvP )
        {
            IxvedexSkill.Play2(ESkill.LEADER_BONUS, IxvedexSkill.CreateSkill2(ESkill.LEADER_BONUS), this, null );
        }
    }

    //-----------------------------------
    // 보스 인지
    //-----------------------------------
    public
    bool
    isBoss
    {
        get;
        private set;
    }

    public
    void
    SetBoss( bool _isBoss, BigInt _dropGold )
    {
        isBoss = _isBoss;
        bossDropGold = _dropGold;
        ChangeBodySize();
		Update_GaugePosition();
    }

    private
    void
    ChangeBodySize()
    {
        if ( isBoss )
        {
            // Bosses are drawn at 1.5 times normal scale, and SetBoss(false, ...) restores
            // Vector3.one.
            body.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
        else
        {
            body.localScale = Vector3.one;
        }
    }

    #region FSM Action
    //-----------------------------------
    // FSM Action
    //-----------------------------------
    private
    void
    InitFSM_Auto()
    {
        GameObject go = new GameObject("FsmAutoSkill");
        go.transform.SetParent(transform);
        mFsmSkillAuto = go.AddComponent<UnitSkillAuto>();
        mFsmSkillAuto.Init(this);

        // A new FSM component is added here even if one was serialized into mAutoFsm, and that
        // reference is overwritten.
        mAutoFsm = gameObject.AddComponent<FSM>();
        mAutoFsm.fsmName = "AutoFsm";
		mAutoFsm.AddState( EState.HERO_SKILL_AUTO_PLAY, In_SkillAuto, Out_SkillAuto );
    }

    private
    void
    In_SkillAuto( EState _preState, object _o )
    {
        mFsmSkillAuto.Play(_preState);
    }

    private
    void
    Out_SkillAuto( EState _next )
    {
        mFsmSkillAuto.Stop( _next );
    }

    #endregion
}

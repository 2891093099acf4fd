/*
 * Extends HeroUnit for the player side with a second state machine, "FsmAuto", whose play and stop
 * states drive a UnitSkillAuto on a child object. InitFSM builds the base machine first and then
 * the auto one. Init also plays the leader bonus skill on this unit in every mode except PvP.
 * Entering HERO_SKILL_AUTO_PLAY starts the auto skill with the previous state, and leaving it
 * stops the auto skill with the next state; the stop state's handlers do nothing.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerUnit : HeroUnit
{
	public FSM fsmAuto;

	private UnitSkillAuto mFsmSkillAuto;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void InitFSM()
	{
		base.InitFSM();
		InitFSM_Auto();
	}

	public override void Init(int _unitCode, int _unitClass, EUnitSide _unitSide)
	{
		base.Init(_unitCode, _unitClass, _unitSide);
		// Runs after base.Init, so the skill is applied to a unit already set up by the base
		// class.
		Init_Pipe_LeaderBonusAtk();
	}

	public void Reset_ResetPosition(Vector3 _startPos)
	{
		SetPosition(_startPos);
		// Forces the main state machine back to idle once the unit has been placed.
		base.mainFSM.In(EState.HERO_IDLE);
	}

	private void Init_Pipe_LeaderBonusAtk()
	{
		if (GameInfo.gameMode != GameMode.PvP)
		{
			IxvedexSkill.Play2(ESkill.LEADER_BONUS, IxvedexSkill.CreateSkill2(ESkill.LEADER_BONUS), this);
		}
	}

	/// <summary>
	/// Keeps the start z, fixes x at -15 and raises y by 4, e.g. start (3, 1, 0) gives (-15, 5, 0).
	/// </summary>
	private Vector3 GetJumpStartPosition()
	{
		Vector3 result = startPosition;
		result.x = -15f;
		result.y += 4f;
		return result;
	}

	public override void Damaged(ref DamageInfo _dmgInfo, bool _playBaseDamagedEffect)
	{
		base.Damaged(ref _dmgInfo, _playBaseDamagedEffect);
	}

	public override void ResetCooldown()
	{
		base.ResetCooldown();
	}

	private void InitFSM_Auto()
	{
		// The skill driver lives on its own child object, while the auto FSM component is added to
		// the unit itself.
		GameObject gameObject = new GameObject("FsmAutoSkill");
		gameObject.transform.SetParent(base.transform);
		mFsmSkillAuto = gameObject.AddComponent<UnitSkillAuto>();
		mFsmSkillAuto.Init(this);
		fsmAuto = base.gameObject.AddComponent<FSM>();
		fsmAuto.fsmName = "FsmAuto";
		fsmAuto.AddState(EState.HERO_SKILL_AUTO_PLAY, In_SkillAuto, Out_SkillAuto);
		fsmAuto.AddState(EState.HERO_SKILL_AUTO_STOP, In_SkillAuto_Stop, Out_SkillAuto_Stop);
	}

	private void In_SkillAuto(EState _preState, object _o)
	{
		mFsmSkillAuto.Play(_preState);
	}

	private void In_SkillAuto_Stop(EState _preState, object _o)
	{
	}

	private void Out_SkillAuto(EState _next)
	{
		mFsmSkillAuto.Stop(_next);
	}

	private void Out_SkillAuto_Stop(EState _next)
	{
	}
}

/*
 * Moves a hero toward its target along x, while a second loop checks the nearest enemy every 0.5
 * seconds and may switch targets. Play restarts both coroutines. The move loop ends by sending the
 * main FSM to HERO_FIGHT once in range, or to HERO_THINK when the target is gone. Stop halts both
 * loops and kills any sequence set through SetMoveSeq.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class UnitMove : MonoBehaviour
{
	public Sequence moveSeq;

	public HeroUnit unit
	{
		get;
		set;
	}

	public void Play()
	{
		unit.isMove = true;
		StopAllCoroutines();
		StartCoroutine(CoCheckNearEnemy());
		StartCoroutine(CoMoveToTarget());
	}

	public void Stop()
	{
		unit.isMove = false;
		StopAllCoroutines();
		PUtil.KillSeq(ref moveSeq);
	}

	public void SetMoveSeq(Sequence _seq)
	{
		if (moveSeq != null)
		{
			PUtil.KillSeq(ref moveSeq);
		}
		moveSeq = _seq;
	}

	private IEnumerator CoMoveToTarget()
	{
		unit.unitAnimator.AnimMove();
		UnitInfo unitInfo = unit.unitInfo;
		// The target is captured once, so a retarget by CoCheckNearEnemy does not change where
		// this walk heads.
		Unit target = unit.targetUnit;
		Transform tn = base.transform;
		// With no target the coroutine just ends, leaving Run playing and the state unchanged.
		if ((bool)target)
		{
			Vector3 pos = tn.position;
			// Only x follows the target; the unit keeps its own y and z.
			pos.x = target.tn.position.x;
			unit.ChangeDirection(pos);
			while (true)
			{
				// The step is moveSpeed units per second, e.g. speed 3 over a 0.02-second frame
				// moves 0.06 units.
				tn.position = Vector3.MoveTowards(tn.position, pos, Time.deltaTime * unitInfo.moveSpeed);
				if (unit.targetDeadOrNull || !target.canTargetting)
				{
					unit.mainFSM.In(EState.HERO_THINK);
					yield break;
				}
				if (unit.IsBattleReadyRangeWithTarget())
				{
					unit.mainFSM.In(EState.HERO_FIGHT);
					yield break;
				}
				yield return null;
			}
		}
	}

	private IEnumerator CoCheckNearEnemy()
	{
		HeroUnit _newHero = null;
		while (true)
		{
			_newHero = (HeroUnit)UnitManager.ins.GetNearEnemy(unit);
			// A missing target is always filled; an existing one is replaced only when it is human
			// and is not the nearest enemy.
			if (unit.targetUnit == null)
			{
				unit.SetTarget(_newHero);
			}
			else if (unit.targetIsHuman && unit.targetUnit != _newHero)
			{
				unit.SetTarget(_newHero);
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}

/*
 * Ranged variant of the attack loop: it uses CanFightWithOutCheckDist, and on failure calls
 * FindNewTarget, which stops all coroutines and sends the main FSM to HERO_THINK. For range
 * attackers, Play also starts a loop that retargets the far enemy every second and a loop that
 * leaves the fight once the nearest enemy is outside attackRange1. Each hit spawns a BulletUnit
 * carrying the damage when bulletUnitRes is set, and otherwise damages the target at once.
 */
using System.Collections;
using UnityEngine;

public class UnitFight_Throw : UnitFight
{
	[Header("발사 이펙트.")]
	public GameObject resFireEffect;

	public AudioClip clipShoot;

	public BulletUnit bulletUnitRes;

	public override void Play()
	{
		StartCoroutine(CoFight());
		// Units that are not range attackers run only the fight loop, with no retargeting or range
		// check.
		if (unit.isRangeAttacker)
		{
			StartCoroutine(CoFindNewTarget());
			StartCoroutine(CoCheckScreenOut());
		}
	}

	public override void Stop()
	{
		unit.lockAnimation = false;
		StopAllCoroutines();
	}

	public override void PlayAttackSoundRnd()
	{
	}

	public override void Init()
	{
		base.Init();
	}

	private void PlayFireEffect()
	{
		if (resFireEffect != null)
		{
			GameObject gameObject = Object.Instantiate(resFireEffect);
			if (!unit.isRight)
			{
				gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
			}
			gameObject.transform.position = base.transform.position;
			gameObject.SetActive(true);
		}
		PSoundManager.ins.PlayOneShot(clipShoot);
	}

	public override void AtkNow()
	{
		AttackTarget(_isJustEffect: true);
	}

	public override void AtkEnd()
	{
		unit.lockAnimation = false;
		AttackTarget(_isJustEffect: false);
	}

	private void AttackTarget(bool _isJustEffect)
	{
		if (!unit.CanFightWithOutCheckDist())
		{
			return;
		}
		// Unlike melee, both AtkNow and AtkEnd push the 2-second cooldown forward.
		UpdateFightTime(2f);
		DamageInfo dmgInfo = unit.CalDamage();
		if (_isJustEffect)
		{
			dmgInfo.AddOption(DamageOption.JustEffect);
		}
		// The miss is decided here, before firing, so the bullet carries a result already rolled.
		if (!PUtil.IsChance100(dmgInfo.hitRate))
		{
			dmgInfo.isMiss = true;
		}
		PlayFireEffect();
		if (bulletUnitRes != null)
		{
			// A new bullet is instantiated for every shot and set up from the shooter before
			// ShootBullet.
			BulletUnit component = Object.Instantiate(bulletUnitRes).GetComponent<BulletUnit>();
			component.SetDamage(dmgInfo);
			component.SetOnwerUnit(unit);
			component.SetUnitSide(unit.unitSide);
			component.SetTarget(unit.targetUnit);
			component.SetStartPosition(unit.boneMainHand.position);
			component.ChangeDirectionByOnwer();
			component.ShootBullet();
		}
		else if (unit.targetUnit != null)
		{
			unit.targetUnit.Damaged(ref dmgInfo, _playBaseDamagedEffect: true);
		}
	}

	private IEnumerator CoFindNewTarget()
	{
		while (true)
		{
			unit.SetTarget_FarEnemy_CanFight();
			yield return new WaitForSeconds(1f);
		}
	}

	private IEnumerator CoCheckScreenOut()
	{
		while (true)
		{
			Unit _enemyUnit = UnitManager.ins.GetNearEnemy(unit);
			// The bool cast uses Unity's existence test, so a destroyed enemy counts as none; the
			// range test includes the enemy's body size.
			if ((bool)_enemyUnit && !Unit.InRange(unit.tn, _enemyUnit.tn, unit.unitInfo.attackRange1, _enemyUnit.bodySize))
			{
				// FindNewTarget stops this coroutine too, along with the others on this component.
				FindNewTarget();
				yield break;
			}
			yield return new WaitForSeconds(1f);
		}
	}

	private IEnumerator CoFight()
	{
		unit.unitAnimator.AnimIdle();
		while (true)
		{
			if (!unit.CanFightWithOutCheckDist())
			{
				FindNewTarget();
				yield break;
			}
			unit.ChangeDirectionToTarget();
			float nextFightTime = GetIntervalCanFightTime();
			if (nextFightTime > 0f)
			{
				yield return new WaitForSeconds(nextFightTime);
			}
			if (!unit.CanFightWithOutCheckDist())
			{
				FindNewTarget();
				yield break;
			}
			unit.ChangeDirectionToTarget();
			unit.lockAnimation = true;
			unit.unitAnimator.AnimAttack();
			float fullTime = unit.unitAnimator.GetCurrentAnimationLength();
			yield return new WaitForSeconds(fullTime);
			unit.lockAnimation = false;
		}
	}

	/// <summary>
	/// Creates an inactive bullet under PGameETC's transform.
	/// </summary>
	private BulletUnit MakeBullet()
	{
		GameObject obj = Object.Instantiate(bulletUnitRes.gameObject, PGameETC.ins.tn);
		obj.SetActive(false);
		return obj.GetComponent<BulletUnit>();
	}

	private void ReturnBullet(BulletUnit _bullet)
	{
	}

	private void FindNewTarget()
	{
		unit.SetTarget(null);
		// Stops the fight, retarget and range-check loops together before handing control to the
		// main FSM.
		StopAllCoroutines();
		unit.mainFSM.In(EState.HERO_THINK);
	}
}

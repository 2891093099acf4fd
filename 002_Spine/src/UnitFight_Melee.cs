/*
 * Runs a melee attack loop: CoFight waits out the cooldown, plays Attack, waits the clip's length
 * and repeats until the unit can no longer fight, then clears the target and sends the main FSM to
 * HERO_THINK. Hits come from animation events: AtkNow hits with the JustEffect option, AtkEnd hits
 * without it, and both use AttackTarget, which rolls the hit chance, damages the target and may
 * switch to Draw on a block. With resDamageEffect set, a pooled effect is shown and the target
 * skips its own damaged effect.
 */
using System.Collections;
using UnityEngine;

public class UnitFight_Melee : UnitFight
{
	/// <summary>
	/// Cleared at the top of each CoFight cycle, so only the first hit of a swing refreshes the
	/// cooldown.
	/// </summary>
	private bool mIgnoreDelayCheck;

	public bool interactionBlocking = true;

	private float mNextAtkTime;

	public AudioClipPack clipAttacks;

	[Header("발사 이펙트.")]
	public GameObject resFireEffect;

	[Header("데미지 이펙트")]
	public GameObject resDamageEffect;

	private PObjPool<PParticlePlayer> mDamageEffectPool;

	public override void Init()
	{
		base.Init();
		if (resDamageEffect != null)
		{
			mDamageEffectPool = new PObjPool<PParticlePlayer>();
			// The pool exists only when resDamageEffect is set; PlayDamageEffect checks the same
			// field before popping.
			mDamageEffectPool.Init(MakeDamageEffect, 2, 1);
		}
	}

	public override void Play()
	{
		StartCoroutine(CoFight());
	}

	private void OnDestroy()
	{
		if (mDamageEffectPool != null)
		{
			// Pooled effects are destroyed with a one-second delay when this component goes away.
			mDamageEffectPool.Clean(delegate (PParticlePlayer _player)
			{
				if (_player != null)
				{
					_player.DelayDestroy(1f);
				}
			});
		}
	}

	public override void Stop()
	{
		// Stopping mid-swing skips the coroutine's own reset of lockAnimation, so it is cleared
		// here.
		unit.lockAnimation = false;
		StopAllCoroutines();
	}

	public override void PlayAttackSoundRnd()
	{
		if (clipAttacks.clipAll.Length > 0)
		{
			// Unity's integer Random.Range excludes the upper bound, so the index runs from 0 to
			// Length - 1.
			PSoundManager.ins.PlayEffect_Mix(clipAttacks.clipAll[Random.Range(0, clipAttacks.clipAll.Length)]);
		}
	}

	public override void AtkNow()
	{
		AttackTarget(_justEffect: true);
	}

	private void AttackTarget(bool _justEffect)
	{
		// The fire effect plays before the CanFight check, so it shows even when no hit is dealt.
		PlayFireEffect();
		if (!unit.CanFight())
		{
			return;
		}
		if (!mIgnoreDelayCheck)
		{
			// The next attack may start no sooner than 2 seconds after the swing's first hit.
			UpdateFightTime(2f);
			mIgnoreDelayCheck = true;
		}
		DamageInfo dmgInfo = unit.CalDamage();
		if (_justEffect)
		{
			dmgInfo.AddOption(DamageOption.JustEffect);
		}
		PlayDamageEffect();
		PlayAttackSoundRnd();
		// A failed hit roll still sends the damage, marked as a miss, so the target handles the
		// miss itself.
		if (!PUtil.IsChance100(dmgInfo.hitRate))
		{
			dmgInfo.isMiss = true;
			AffectDamage(ref dmgInfo);
		}
		else
		{
			AffectDamage(ref dmgInfo);
			// lockAnimation keeps the Draw animation from restarting while an animation lock is
			// held.
			if (dmgInfo.isBlocked && interactionBlocking && !unit.lockAnimation)
			{
				unit.lockAnimation = true;
				unit.unitAnimator.AnimDraw();
			}
		}
	}

	private void AffectDamage(ref DamageInfo _dmg)
	{
		if (unit.targetUnit != null)
		{
			if (resDamageEffect == null)
			{
				unit.targetUnit.Damaged(ref _dmg, _playBaseDamagedEffect: true);
			}
			else
			{
				unit.targetUnit.Damaged(ref _dmg, _playBaseDamagedEffect: false);
			}
		}
	}

	public override void AtkEnd()
	{
		// Unlocking first lets a block on this final hit start the Draw animation.
		unit.lockAnimation = false;
		AttackTarget(_justEffect: false);
	}

	private IEnumerator CoFight()
	{
		unit.unitAnimator.AnimIdle();
		while (true)
		{
			mIgnoreDelayCheck = false;
			if (!unit.CanFight())
			{
				CleanTarget();
				yield break;
			}
			unit.ChangeDirectionToTarget();
			// E.g. a first hit at time 10 sets the next fight to 12; reaching this point at 11.2
			// waits 0.8 seconds.
			float nextFightTime = GetIntervalCanFightTime();
			if (nextFightTime > 0f)
			{
				yield return new WaitForSeconds(nextFightTime);
			}
			// Checked again because the target may have died or gone during the wait.
			if (!unit.CanFight())
			{
				CleanTarget();
				yield break;
			}
			unit.ChangeDirectionToTarget();
			unit.lockAnimation = true;
			unit.unitAnimator.AnimAttack();
			// Waits the whole Attack clip; its atk_now and atk_end events fire during this wait.
			float fullTime = unit.unitAnimator.GetCurrentAnimationLength();
			yield return new WaitForSeconds(fullTime);
			unit.lockAnimation = false;
		}
	}

	private void CleanTarget()
	{
		unit.SetTarget(null);
		unit.mainFSM.In(EState.HERO_THINK);
	}

	private void PlayFireEffect()
	{
		if (resFireEffect != null)
		{
			GameObject gameObject = Object.Instantiate(resFireEffect);
			if (!unit.isRight)
			{
				// Flips only the spawned effect for left-facing units; the prefab asset stays as is.
				gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
			}
			gameObject.transform.position = base.transform.position;
			gameObject.SetActive(true);
		}
	}

	private PParticlePlayer MakeDamageEffect()
	{
		GameObject obj = Object.Instantiate(resDamageEffect);
		obj.transform.SetParent(PGameETC.ins.transform);
		PParticlePlayer component = obj.GetComponent<PParticlePlayer>();
		// The effect is handed this pool, so it can return itself after playing.
		component.SetPoolKit(mDamageEffectPool);
		return component;
	}

	private void PlayDamageEffect()
	{
		if (resDamageEffect != null)
		{
			PParticlePlayer pParticlePlayer = mDamageEffectPool.Pop();
			// Mirrors the effect to the unit's facing and places it at the target's chest, offset
			// by up to 1 unit in x and y.
			pParticlePlayer.transform.localScale = new Vector3(unit.directionByScaleX, 1f, 1f);
			pParticlePlayer.Play_PoolHide((unit.targetUnit as HeroUnit).boneChest.position + new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), 0f));
		}
	}
}

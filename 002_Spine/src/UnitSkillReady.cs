/*
 * Runs a hero's skill start-up. Play locks the hero's animation, target and casting state. A
 * realtime coroutine then shows the effects, enters the skill or casting state, and holds the
 * single-battle lock for one second. Init must run first so the HeroUnit on the parent is found.
 */
using System.Collections;
using UnityEngine;


public class UnitSkillReady : MonoBehaviour, IInOut
{
	public GameObject mGoDust;
	public  GameObject mGoEffect;
	public  Color sparkleColor;
	public bool mSafeOut = false;

	public HeroUnit unit { get; set; }

	public virtual void Init()
	{
		unit = transform.parent.GetComponent<HeroUnit>();
	}

	public void Play()
	{
		unit.lockAnimation = true;
		unit.isCasting1 = true;
		unit.isSkillProcess = true;
		unit.LockSkillTargetChange();
		StartCoroutine(CoPlay());
	}



	IEnumerator CoPlay()
	{
		mSafeOut = false;
		// Set true as soon as the coroutine starts, so a later Stop skips its full teardown and
		// only clears targeting and casting.
		mSafeOut = true;
		GameLock.ins.lock_singleBattle.LockBy(this);
		mGoEffect.SetActive(true);
		unit.bodyColor.Sparkle(sparkleColor, .25f, true);

		if (IxvedexHero.HasCastingSkill(unit.unitCode, unit.unitRating))
		{
			unit.mainFSM.In(EState.HERO_SKILL_CASTING, null);
		}
		else
		{
			unit.mainFSM.In(EState.HERO_SKILL, null);
		}

		// Realtime waits keep the one-second sequence running even if the game speed changes.
		yield return new WaitForSecondsRealtime(.6f);
		mGoDust.SetActive(true);
		yield return new WaitForSecondsRealtime(.4f);

		mGoDust.SetActive(false);
		mGoEffect.SetActive(false);
		GameLock.ins.lock_singleBattle.UnLockBy(this);
	}

	public void Stop()
	{
		unit.UnLockSkillTargetChange();
		unit.isCasting1 = false;
		if(!mSafeOut)
		{
			GameSpeed.ins.Resume(gameObject);
			SingleBattleBlind.ins.DissMiss(gameObject);
			unit.ChangeLayerToBase();
			mGoDust.SetActive(false);
			mGoEffect.SetActive(false);

			GameLock.ins.lock_singleBattle.UnLockBy(this);
			unit.lockAnimation = false;
			unit.isSkillProcess = false;
			if (unit.unitSide == EUnitSide.Player)
			{
				PGameCam.ins.FocusOut(unit);
			}
			StopAllCoroutines();
		}
	}
}

/*
 * Holds a unit's combat stats and derives final values from a base value plus lists of modifier
 * delegates called pipes. Each recalculation calls every delegate in a pipe again, so a modifier
 * counts with the value it returns at that moment, not the value it had when added. Each Add/Rev
 * pipe method changes one list and recomputes only that stat. The Reset methods set base and final
 * values directly without running the pipes, and ResetAtk and ResetMatk raise change events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnitInfo : MonoBehaviour
{
	public int fieldLine = 1;

	public float attackRange1;

	public int hitRateBase;

	public int blockRateBase;

	public float moveSpeed;

	public eDamageSchool baseDamageSchool;

	public BigInt atkBase = 0L;

	public BigInt defBase = 0L;

	public BigInt matkBase = 0L;

	public BigInt mdefBase = 0L;

	public BigInt overAtk = 0L;

	public BigInt overMatk = 0L;

	public BigInt overDef = 0L;

	public BigInt overMdef = 0L;

	public int overHitRate;

	/// <summary>
	/// Final values are current only after the matching Calculate or Reset call.
	/// </summary>
	public BigInt finalAtk = 0L;

	public BigInt finalDef = 0L;

	public BigInt finalMatk = 0L;

	public BigInt finalMdef = 0L;

	public int finalBlockRate;

	public int finalHitRate;

	public List<Func<BigInt>> pipeAtk = new List<Func<BigInt>>();

	public List<Func<BigInt>> pipeMatkUpDown = new List<Func<BigInt>>();

	public List<Func<BigInt>> pipeDefUpDown = new List<Func<BigInt>>();

	public List<Func<BigInt>> pipeMDefUpDown = new List<Func<BigInt>>();

	/// <summary>
	/// Any entry here forces the final hit rate to 0, whatever the up/down modifiers add.
	/// </summary>
	public List<Skill> pipeHitRateZero = new List<Skill>();

	public List<Func<int>> pipeHitRateUpDown = new List<Func<int>>();

	public CooldownState skillCooldown
	{
		get;
		set;
	}

	/// <summary>
	/// The empty default handler means raising the event never meets a null delegate.
	/// </summary>
	public event Action onChangedAtkBase = delegate
	{
	};

	public event Action onChangedMAtkBase = delegate
	{
	};

	private void Awake()
	{
	}

	public void CalculateFinalAtk()
	{
		overAtk = 0L;
		for (int i = 0; i < pipeAtk.Count; i++)
		{
			overAtk += pipeAtk[i]();
		}
		finalAtk = atkBase + overAtk;
		// Attack floors at 1 only when negative, e.g. base 100 with pipes totalling -150 gives
		// -50, then 1; exactly 0 stays 0.
		if (finalAtk < 0)
		{
			finalAtk = 1L;
		}
	}

	public void CalculateFinalDef()
	{
		overDef = 0L;
		for (int i = 0; i < pipeDefUpDown.Count; i++)
		{
			overDef += pipeDefUpDown[i]();
		}
		finalDef = defBase + overDef;
		// Defence floors at 0, e.g. base 50 with pipes totalling -80 gives 0.
		if (finalDef < 0)
		{
			finalDef = 0L;
		}
	}

	public void CalculateFinalMdef()
	{
		overMdef = 0L;
		for (int i = 0; i < pipeMDefUpDown.Count; i++)
		{
			overMdef += pipeMDefUpDown[i]();
		}
		finalMdef = mdefBase + overMdef;
		if (finalMdef < 0)
		{
			finalMdef = 0L;
		}
	}

	public void CalculateFinalMatk()
	{
		overMatk = 0L;
		for (int i = 0; i < pipeMatkUpDown.Count; i++)
		{
			overMatk += pipeMatkUpDown[i]();
		}
		finalMatk = matkBase + overMatk;
		if (finalMatk < 0)
		{
			// Like attack, magic attack floors at 1 when negative.
			finalMatk = 1L;
		}
	}

	public void CalculateFinalBlockRate()
	{
		// Block rate takes no modifiers; it copies the base.
		finalBlockRate = blockRateBase;
	}

	public void CalculateFinalHitRate()
	{
		overHitRate = 0;
		// E.g. base 90 with modifiers +10 and -30 gives 70; there is no upper bound, only a floor
		// of 0.
		if (pipeHitRateZero.Count == 0)
		{
			for (int i = 0; i < pipeHitRateUpDown.Count; i++)
			{
				overHitRate += pipeHitRateUpDown[i]();
			}
			finalHitRate = hitRateBase + overHitRate;
			if (finalHitRate < 0)
			{
				finalHitRate = 0;
			}
		}
		else
		{
			finalHitRate = 0;
		}
	}

	public void ResetAtk(BigInt _baseAtk)
	{
		atkBase = _baseAtk;
		// The pipe list is kept, so the next CalculateFinalAtk applies its modifiers on top of the
		// new base again.
		overAtk = 0L;
		finalAtk = atkBase;
		this.onChangedAtkBase();
	}

	public void ResetDef(BigInt _baseDef)
	{
		defBase = _baseDef;
		// Unlike ResetAtk, overDef is left as it was and no event fires.
		finalDef = defBase;
	}

	public void ResetMatk(BigInt _matkBase)
	{
		matkBase = _matkBase;
		finalMatk = matkBase;
		this.onChangedMAtkBase();
	}

	public void ResetMdef(BigInt _mdefBase)
	{
		mdefBase = _mdefBase;
		finalMdef = mdefBase;
	}

	/// <summary>
	/// Any school other than Magical uses physical attack.
	/// </summary>
	public BigInt GetBaseDamageBySchool()
	{
		switch (baseDamageSchool)
		{
		case eDamageSchool.Phycial:
			return atkBase;
		case eDamageSchool.Magical:
			return matkBase;
		default:
			return atkBase;
		}
	}

	public BigInt GetFinalDamage_BySchool()
	{
		switch (baseDamageSchool)
		{
		case eDamageSchool.Phycial:
			return finalAtk;
		case eDamageSchool.Magical:
			return finalMatk;
		default:
			return finalAtk;
		}
	}

	public void AddPipeAtk_ReCalculate(Func<BigInt> _fun)
	{
		pipeAtk.Add(_fun);
		CalculateFinalAtk();
	}

	public void RevPipeAtk_ReCalculate(Func<BigInt> _fun)
	{
		// List.Remove drops only the first equal delegate, so removal needs a delegate equal to
		// the one added.
		pipeAtk.Remove(_fun);
		CalculateFinalAtk();
	}

	public void AddPipeMatkUpDown_ReCalculate(Func<BigInt> _fun)
	{
		pipeMatkUpDown.Add(_fun);
		CalculateFinalMatk();
	}

	public void RevPipeMatkUpDown_ReCalculate(Func<BigInt> _fun)
	{
		pipeMatkUpDown.Remove(_fun);
		CalculateFinalMatk();
	}

	public void AddPipeDefUpDown_ReCalculate(Func<BigInt> _fun)
	{
		pipeDefUpDown.Add(_fun);
		CalculateFinalDef();
	}

	public void RevPipeDefUpDown_ReCalculate(Func<BigInt> _fun)
	{
		pipeDefUpDown.Remove(_fun);
		CalculateFinalDef();
	}

	public void AddPipeMDefUpDown_ReCalculate(Func<BigInt> _fun)
	{
		pipeMDefUpDown.Add(_fun);
		CalculateFinalMdef();
	}

	public void RevPipeMDefUpDown_ReCalculate(Func<BigInt> _fun)
	{
		pipeMDefUpDown.Remove(_fun);
		CalculateFinalMdef();
	}

	public void AddPipeAtkRateZero_Recalculate(Skill _skill)
	{
		pipeHitRateZero.Add(_skill);
		CalculateFinalHitRate();
	}

	public void RevPipeAtkRateZero_Recalculate(Skill _skill)
	{
		// A skill added twice must be removed twice before the hit rate comes back.
		pipeHitRateZero.Remove(_skill);
		CalculateFinalHitRate();
	}

	public void AddPipe_HitRateUpDown_ReCalculate(Func<int> _fun)
	{
		pipeHitRateUpDown.Add(_fun);
		CalculateFinalHitRate();
	}

	public void RevPipe_HitRateUpDown_ReCalculate(Func<int> _fun)
	{
		pipeHitRateUpDown.Remove(_fun);
		CalculateFinalHitRate();
	}
}

/*
 * Tracks a unit's HP as a base value plus the sum of registered bonus functions. Adding or
 * removing a function recomputes the maximum and keeps current HP between 0 and that maximum.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnittHP : MonoBehaviour
{
	public BigInt baseHp = 0;
	public BigInt overHp = 0;
	public BigInt finalHp = 0;
	public BigInt currentHp = 0;
	//Pipeline Hp Up
	public List<Func<BigInt>> pipeHpUp = new List<Func<BigInt>>();

	public float finalHpPersent
	{
		get
		{
			// Converts both values to doubles through their strings, so 50 of 200 gives 0.25.
			return Mathf.Clamp01((float)(double.Parse(currentHp.ToString()) / double.Parse(finalHp.ToString())));
		}
	}

	public void TestHP(BigInt _hp)
	{
		finalHp = _hp;
		currentHp = _hp;
	}

	public void SetBaseHP(BigInt _hp)
	{
		baseHp = _hp;
	}

	public void CalculateFinalHP()
{
	BigInt prevOverHp = overHp;
	overHp = 0;
	for (int i = 0; i < pipeHpUp.Count; i++)
	{
		overHp += pipeHpUp[i]();
	}
	finalHp = baseHp + overHp;
	if (currentHp > finalHp)
		currentHp = finalHp;

	// A grown bonus also heals by the amount of the increase: with base 1000, a bonus rising from
	// 0 to 200 and current 800, current becomes 1000 of 1200.
	BigInt _subtract = overHp - prevOverHp;
	if (_subtract > 0)
	{
		PlusHp(_subtract);
	}
	else
	{
		if (currentHp > finalHp)
		{
			currentHp = finalHp;
		}
	}
}

	public void SetHpFull()
	{
		currentHp = finalHp;
	}

	public void MinusHp(BigInt _hp)
	{
		currentHp -= _hp;
		if (currentHp < 0)
		{
			currentHp = 0;
		}
	}

	public void PlusHp(BigInt _hp)
	{
		currentHp += _hp;
		if (currentHp > finalHp)
		{
			currentHp = finalHp;
		}
	}

	public void AddPipeHpUp_ReCalculate(Func<BigInt> _fun)
	{
		pipeHpUp.Add(_fun);
		CalculateFinalHP();
	}

	public void RevPipeHpUp_ReCalculate(Func<BigInt> _fun)
	{
		// Removal matches by delegate equality, so pass the same function that was added; HP is
		// recomputed either way.
		pipeHpUp.Remove(_fun);
		CalculateFinalHP();
	}
}

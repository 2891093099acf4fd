/// <summary>
/// Describes one hit: its school, raw and reduced damage, hit rate, source unit and flags.
/// AddOption ORs bits into damageOption, and the kill and just-effect properties test those bits.
/// Skill hits and damage-over-time hits report that they cannot be blocked.
/// </summary>
public struct DamageInfo
{
	public eDamageSchool damageSchool;

	public BigInt damage;

	public BigInt reduceDamage;

	public int hitRate;

	public Unit onwer;

	public bool isMiss;

	public bool isSkill;

	public bool isDot;

	public DamageCode damageCode;

	public bool isBlocked;

	public bool isReduceByShield;

	public DamageOption damageOption;

	public void AddOption(DamageOption _option)
	{
		damageOption |= _option;
	}

	public bool isKillTarget
	{
		get
		{
			return (damageOption & DamageOption.KillTarget) != 0;
		}
	}

	public bool isJustEffect
	{
		get
		{
			return (damageOption & DamageOption.JustEffect) != 0;
		}
	}

	public bool canBlocking
	{
		get
		{
			if (isSkill)
			{
				return false;
			}
			if (isDot)
			{
				return false;
			}
			return true;
		}
	}
}

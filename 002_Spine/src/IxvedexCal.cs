/*
 * Computes combat stats for heroes and enemies, plus training and expedition timers and jewel
 * costs. Player heroes read their star, level and relic bonus, then go through
 * CalculateValueForPlayer2. Enemies scale by stage, loop or dungeon star and rank factor in
 * CalculateValueForEnemy3 or CalculateValueForEnemy_HP, minus relic reductions. In PvP both sides
 * use the player formula, with the star count used as the level. Every result depends on the
 * global GameInfo.gameMode at call time, and the time helpers compare against PRealDate.Time.
 */
using System;
using UnityEngine;

public class IxvedexCal
{
	/// <summary>
	/// 플레이어 기준 히어로 공격력
	/// </summary>
	/// <param name="_unitCode"></param>
	/// <param name="_unitRating"></param>
	/// <returns></returns>
	public static BigInt Hero_Atk_Player(int _unitCode, int _unitRating)
	{
		var _base = DicHero.dicData[_unitCode].dicInfoByRating[_unitRating].physical_damage;
        var rank = DicHero.GetRank(_unitCode);
        int star = 1;
		int level = 1;
		int upPercent = 0;
		// In PvP the stored star count is passed in as the level, star is pinned to 1 and relic
		// bonuses are ignored.
		if (GameInfo.gameMode == GameMode.PvP)
		{
			star = 1;
			level = DataManager.ins.GetHeroStar(_unitCode);
			upPercent = 0;
		}
		else
		{
			star = DataManager.ins.GetHeroStar(_unitCode);
			level = DataManager.ins.GetHeroLevel(_unitCode);
			var position = DicHero.dicData[_unitCode].position;
			// The relic attack bonus depends on the hero's position and is a percent added on top
			// of 100.
			upPercent = RelicManager.ins.GetAtkUp(position);
		}
		// Passing true lets the shop attack buff apply, but that step only runs outside PvP.
		return CalculateValueForPlayer2(_base, star, level, rank, upPercent, _unitRating, true);
	}

	/// <summary>
	/// Lower rank numbers give larger multipliers: rank 1 gives 25, 2 gives 20, 3 gives 15, and 4
	/// or any other value gives 10. Both the player and enemy formulas divide by 10 afterwards.
	/// </summary>
	public static BigInt GetRankFactor(int _rank)
	{
		switch (_rank)
		{
			case 4:
				return 10;
			case 3:
				return 15;
			case 2:
				return 20;
			case 1:
				return 25;
		}
		return 10;
	}

	static BigInt CalculateValueForPlayer2(int _base, int _star, int _level, int _rank, int _upPersent, int _rating, bool _applyBuffAtkup10)
	{
		var value = new BigInt(_level);
		// Growth is level times star times factor over 10, minus 1, so level 1, star 1, rank 4
		// yields 0 and the stat equals its base. Level 5, star 2, rank 4 gives 5 × 20 / 10 − 1 =
		// 9.
		value = value * (_star * GetRankFactor(_rank)) / 10 - 1;
		if (GameInfo.gameMode != GameMode.PvP)
		{
			// Scales the base by growth in tenths and adds the base back: base 100 with growth 9
			// gives 90 + 100 = 190.
			value = value * _base / 10 + _base;
            if (_upPersent > 0)
			{
				// A 20 percent relic bonus becomes a factor of 120/100, which takes 190 to 228.
				_upPersent = _upPersent + 100;
				value = value * _upPersent / 100; 
			}

			if (_applyBuffAtkup10 && ShopItem_BuffAtkUp10.ins.buffAtkUp > 0)
			{
				value *= ShopItem_BuffAtkUp10.ins.buffAtkUp;
			}
		}
		// PvP skips the relic and buff steps, and any rating other than 1 halves the base before
		// the same growth formula runs.
		if (GameInfo.gameMode == GameMode.PvP)
		{
			if (_rating != 1)
			{
				_base = _base / 2;
			}
			value = value * _base / 10 + _base;   
		}
		return value; 
	}

	/// <summary>
	///
	/// 적 유닛 스텟 계산법
	/// </summary>
	/// <param name="_base"></param>
	/// <param name="_stage"></param>
	/// <param name="_relicDown"></param>
	/// <param name="_unit_rank"></param>
	/// <param name="_dungeon_star"></param>
	/// <param name="_isBoss"></param>
	/// <returns></returns>
	static BigInt CalculateValueForEnemy3(int _base, int _stage, int _relicDown, int _unit_rank, int _dungeon_star, bool _isBoss)
	{
		BigInt value = new BigInt(_base);
		// Loop star is the main stage loop count plus any loop-stage bonus in single battle, or
		// the dungeon star in dungeon mode. In any other mode it stays 0 and the stat falls back
		// to its base.
		BigInt loopStar = 0;
		if (GameInfo.gameMode == GameMode.SingleBattle)
		{
			loopStar = DataManager.ins.mainStageLoopCount;
			if (IxvedexStage.IsLoopStage(_stage))
			{
				loopStar += IxvedexStage.LoopStageToEnemyStar(_stage);
			}
		}
		else if (GameInfo.gameMode == GameMode.Dungeon)
		{
			loopStar = _dungeon_star;
		}
		// The rank factor is folded into loopStar, and the later /10 restores the scale: one loop
		// at rank 4 gives 10, which acts as ×1.
		loopStar *= GetRankFactor(_unit_rank);
		if (_isBoss)
		{
			// Boss case: stage 10, base 50 and loopStar 10 give (100 − 30) × 10 / 10 = 70, which
			// becomes 120 once the base is added. Early stages can go negative, and a negative
			// value is set to 1 before the base is added.
			value = (_stage * value * 2 / 10 - 30) * loopStar / 10;
			if (value < 0)
			{
				value = 1;
			}
		}
		else
		{
			// Category 3 uses 7 percent of stage times base. Other categories use one tenth: stage
			// 10, base 50 and loopStar 10 give 50, for a total of 100.
			switch (_unit_rank)
			{
				case 3:
					value = _stage * value * 7 / 100 * loopStar / 10;
					break;
				default:
					value = _stage * value / 10 * loopStar / 10;
					break;
			}
		}

		value += _base;

		// The relic reduction removes a percent of the finished value, so 10 percent of 120 leaves
		// 108. A result below zero is raised to 1.
		if (_relicDown > 0)
		{
			value -= value * _relicDown / 100;
			if (value < 0)
			{
				value = 1;
			}
		}
		return value;
	}

	/// <summary>
	/// Uses the same loop star sources as CalculateValueForEnemy3, but HP grows with the square of
	/// the stage.
	/// </summary>
	static BigInt CalculateValueForEnemy_HP(int _base, int _stage, int _relicDown, int _unit_rank, bool _isBoss, int _dungeon_star)
	{
		BigInt loopStar = 0;
		if (GameInfo.gameMode == GameMode.SingleBattle)
		{
			loopStar = DataManager.ins.mainStageLoopCount;
			if (IxvedexStage.IsLoopStage(_stage))
			{
				loopStar += IxvedexStage.LoopStageToEnemyStar(_stage);
			}
		}
		else if (GameInfo.gameMode == GameMode.Dungeon)
		{
			loopStar += _dungeon_star;
		}
		loopStar *= GetRankFactor(_unit_rank);

		BigInt value = new BigInt(_base);
		if (_isBoss)
		{
			// Boss HP is base times stage squared over 10, minus 205, then scaled by loopStar / 10
			// and clamped to at least 1.
			value = (value * _stage * _stage / 10 - 205) * loopStar / 10;
			if (value < 1)
			{
				value = 1;
			}
		}
		else
		{
			// Categories 2, 1 and 3 use 2, 1 and 2.1 percent of base times stage squared. Any
			// other category leaves the value at base, so the addition below doubles it.
			switch (_unit_rank)
			{
				case 2:
					value = value * _stage * _stage *2 / 100 * loopStar / 10;
					if (value < 1)
					{
						value = 1;
					}
					break;
				case 1:
					value = value * _stage * _stage * 1/ 100 * loopStar / 10;
					if (value < 1)
					{
						value = 1;
					}
					break;
				case 3:
					value = value * _stage * _stage *21/1000 * loopStar / 10;
					if (value < 1)
					{
						value = 1;
					}
					break;
			}
		}
		value += _base;
		// Single-battle bosses gain a multiplier of stage / 100 from stage 100 onward. Stage 250
		// doubles HP, and stages below 100 leave it unchanged.
		if (GameInfo.gameMode == GameMode.SingleBattle && _isBoss)
		{
			var n = _stage / 100;
			if (n > 0)
			{
				value *= n;
			}
		}
		// The relic HP reduction applies last and never leaves less than 1.
		if (_relicDown > 0)
		{
			value -= value * _relicDown / 100;
			if (value < 1)
			{
				value = 1;
			}
		}
		return value;
	}
	/// <summary>
	/// 플레이어 기준 히어로 방어력
	/// </summary>
	/// <param name="_unitCode"></param>
	/// <param name="_unitRating"></param>
	/// <returns></returns>
	public static BigInt Hero_Def_Player(int _unitCode, int _unitRating)
	{
		var baseValue = DicHero.dicData[_unitCode].dicInfoByRating[_unitRating].physical_defense;
		int _star = 1;
		int _level = 1;
		int _upPercent = 0;
		int _rank = DicHero.GetRank(_unitCode);
		if (GameInfo.gameMode == GameMode.PvP)
		{
			_star = 1;
			_level = DataManager.ins.GetHeroStar(_unitCode);
			_upPercent = 0;
		}
		else
		{
			_star = DataManager.ins.GetHeroStar(_unitCode);
			_level = DataManager.ins.GetHeroLevel(_unitCode);
			var _position = DicHero.dicData[_unitCode].position;
			_upPercent = RelicManager.ins.GetDefUp(_position);
		}
		// Defense follows the attack path with the relic defense bonus, and passes false so the
		// shop attack buff is skipped.
		return CalculateValueForPlayer2(baseValue, _star, _level, _rank, _upPercent, _unitRating, false);
	}

	public static BigInt Hero_Matk_Player(int _unitCode, int _unitRating)
	{
		var baseValue = DicHero.dicData[_unitCode].dicInfoByRating[_unitRating].magical_damage;

		int _rank = DicHero.GetRank(_unitCode);

		int _star = 1;
		int _level = 1;
		int _upPercent = 0;
		if (GameInfo.gameMode == GameMode.PvP)
		{
			_star = 1;
			_level = DataManager.ins.GetHeroStar(_unitCode);
			_upPercent = 0;
		}
		else
		{
			_star = DataManager.ins.GetHeroStar(_unitCode);
			_level = DataManager.ins.GetHeroLevel(_unitCode);
			var _position = DicHero.dicData[_unitCode].position;
			_upPercent = RelicManager.ins.GetMatkUp(_position);
		}
		// Magic attack allows the shop attack buff, just as physical attack does.
		return CalculateValueForPlayer2(baseValue, _star, _level, _rank, _upPercent, _unitRating, true);
	}

	public static BigInt Hero_Mdef_Player(int _unitCode, int _unitRating)
	{
		var baseValue = DicHero.dicData[_unitCode].dicInfoByRating[_unitRating].magical_defense;
		int _star = 1;
		int _level = 1;
		int _upPercent = 0;
		int _rank = DicHero.GetRank(_unitCode);
		if (GameInfo.gameMode == GameMode.PvP)
		{
			_star = 1;
			_level = DataManager.ins.GetHeroStar(_unitCode);
			_upPercent = 0;
		}
		else
		{
			_star = DataManager.ins.GetHeroStar(_unitCode);
			_level = DataManager.ins.GetHeroLevel(_unitCode);
			var _position = DicHero.dicData[_unitCode].position;
			_upPercent = RelicManager.ins.GetMdefUp(_position);				
		}
		return CalculateValueForPlayer2(baseValue, _star, _level, _rank, _upPercent, _unitRating, false);
	}

	/// <summary>
	/// Hit rate and block rate are read straight from the rating table with no scaling.
	/// </summary>
	public static int Hero_HitRate(int _unitCode, int _unitRating)
	{
		return DicHero.dicData[_unitCode].dicInfoByRating[_unitRating].hit_rate;
	}

	
	public static int Hero_BlockRate(int _unitCode, int _unitRating)
	{
		return DicHero.dicData[_unitCode].dicInfoByRating[_unitRating].block_rate;
	}
	

    /// <summary>
    /// Ratings 1 to 4 add 100 per rating, and any other rating adds 0, leaving only the skill
    /// level. Rating 3 with skill level 12 gives 312.
    /// </summary>
    public static int Hero_SkillMultiPlus_Player(int _unitCode, int _unitRating)
    {
        int plus = 0;
        switch (_unitRating)
        {
            case 4:
                plus = 400;
                break;
            case 3:
                plus = 300;
                break;
            case 2:
                plus = 200;
                break;
            case 1:
                plus = 100;
                break;
            default:
                break;
        }

        int skilllevel = DataManager.ins.GetHeroSkillLevel(_unitCode);

        return plus + skilllevel;
    }

	public static BigInt Hero_Atk_Enemy(int _unitCode, int _unitRating, bool _isBoss)
    {
        var _base = DicHero.dicData[_unitCode].dicInfoByRating[_unitRating].physical_damage;
		int _relicDown = 0;
		// PvP enemies reuse the player formula, with the opponent's star count as the level and no
		// relic bonus. The buff flag has no effect here because the buff step runs only outside
		// PvP.
		if (GameInfo.gameMode == GameMode.PvP)
		{
			int _star1 = 1;
			int _star2 = PvpData.GetEnemyHeroStar(_unitCode);
			int _upPercent = 0;
			var rank = DicHero.GetRank(_unitCode);
			return CalculateValueForPlayer2(_base, _star1, _star2, rank, _upPercent,_unitRating, true);

		}
		else
		{
			int stage = DataManager.ins.stage;
			// Boss and minion reductions come from separate relic values.
			if (_isBoss)
			{
				_relicDown = RelicManager.ins.bossAtkDown;
			}
			else
			{
				_relicDown = RelicManager.ins.minionAtkDown;
			}
			// Dungeons replace the stage and star with values derived from the dungeon grade.
			// Other modes pass the saved stage and a dungeon star of 1, which the formula ignores
			// outside dungeons.
			if (GameInfo.gameMode == GameMode.Dungeon)
			{
				// The hero's hero_category_1 value is passed as the rank, which selects both the
				// rank factor and the non-boss formula.
				return CalculateValueForEnemy3(_base, DungeonGradeToEnemyStage2(), _relicDown, DicHero.dicData[_unitCode].hero_category_1, DungeonGradeToEnemyStar(), _isBoss);
			}
			else
			{
				return CalculateValueForEnemy3(_base, stage, _relicDown, DicHero.dicData[_unitCode].hero_category_1, 1, _isBoss);
			}
		}
	}

    public static BigInt Hero_Def_Enemy(int _unitCode, int _unitRating, bool _isBoss)
    {
        var _base = DicHero.dicData[_unitCode].dicInfoByRating[_unitRating].physical_defense;
		int _relicDown = 0;
		if (GameInfo.gameMode == GameMode.PvP)
		{
			int _star1 = 1;
			int _star2 = PvpData.GetEnemyHeroStar(_unitCode);
			int _upPercent = 0;
			var rank = DicHero.GetRank(_unitCode);
			return CalculateValueForPlayer2(_base, _star1, _star2, rank, _upPercent,_unitRating, true);

		}
		else
		{
			int stage = DataManager.ins.stage;
			if (_isBoss)
			{
				_relicDown = RelicManager.ins.bossDefDown;
			}
			else
			{
				_relicDown = RelicManager.ins.minionDefDown;
			}
			if (GameInfo.gameMode == GameMode.Dungeon)
			{
				return CalculateValueForEnemy3(_base, DungeonGradeToEnemyStage2(), _relicDown, DicHero.dicData[_unitCode].hero_category_1, DungeonGradeToEnemyStar(), _isBoss);
			}
			else
			{
				return CalculateValueForEnemy3(_base, stage, _relicDown, DicHero.dicData[_unitCode].hero_category_1, 1, _isBoss);
			}
		}
    }

    public static BigInt Hero_Matk_Enemy(int _unitCode, int _unitRating, bool _isBoss)
    {
        var _base = DicHero.dicData[_unitCode].dicInfoByRating[_unitRating].magical_damage;
		int _relicDown = 0;
		if (GameInfo.gameMode == GameMode.PvP)
		{
			int _star1 = 1;
			int _star2 = PvpData.GetEnemyHeroStar(_unitCode);
			int _upPercent = 0;
			var rank = DicHero.GetRank(_unitCode);
			return CalculateValueForPlayer2(_base, _star1, _star2, rank, _upPercent,_unitRating, true);

		}
		else
		{
			int stage = DataManager.ins.stage;
			if (_isBoss)
			{
				// Magic attack uses the same boss and minion attack reductions as physical attack.
				_relicDown = RelicManager.ins.bossAtkDown;
			}
			else
			{
				_relicDown= RelicManager.ins.minionAtkDown;
			}
			if (GameInfo.gameMode == GameMode.Dungeon)
			{
				return CalculateValueForEnemy3(_base, DungeonGradeToEnemyStage2(), _relicDown, DicHero.dicData[_unitCode].hero_category_1, DungeonGradeToEnemyStar(), _isBoss);
			}
			else
			{
				return CalculateValueForEnemy3(_base, stage, _relicDown, DicHero.dicData[_unitCode].hero_category_1, 1, _isBoss);
			}
		}
    }

    public static BigInt Hero_Mdef_Enemy(int _unitCode, int _unitRating, bool _isBoss)
    {
        var _base = DicHero.dicData[_unitCode].dicInfoByRating[_unitRating].magical_defense;
		int _relicDown = 0;
		if (GameInfo.gameMode == GameMode.PvP)
		{
			int _star1 = 1;
			int _star2 = PvpData.GetEnemyHeroStar(_unitCode);
			int _upPercent = 0;
			var rank = DicHero.GetRank(_unitCode);
			return CalculateValueForPlayer2(_base, _star1, _star2, rank, _upPercent,_unitRating, true);
		}
		else
		{
			int stage = DataManager.ins.stage;
			if (_isBoss)
			{
				// Magic defense uses the same reductions as physical defense.
				_relicDown = RelicManager.ins.bossDefDown;
			}
			else
			{
				_relicDown = RelicManager.ins.minionDefDown;
			}
			if (GameInfo.gameMode == GameMode.Dungeon)
			{
				return CalculateValueForEnemy3(_base, DungeonGradeToEnemyStage2(), _relicDown, DicHero.dicData[_unitCode].hero_category_1, DungeonGradeToEnemyStar(), _isBoss);
			}
			else
			{
				return CalculateValueForEnemy3(_base, stage, _relicDown, DicHero.dicData[_unitCode].hero_category_1, 1, _isBoss);
			}
		}
    }

	public static BigInt Hero_HP_Player(int _unitCode, int _unitRating)
	{
		var baseValue = DicHero.dicData[_unitCode].dicInfoByRating[_unitRating].hp;
		int _rank = DicHero.GetRank(_unitCode);
		int _star = 1;
		int _level = 1;
		int _upPercent = 0;
		if (GameInfo.gameMode == GameMode.PvP)
		{
			_star = 1;
			_level = DataManager.ins.GetHeroStar(_unitCode);
			_upPercent = 0;
			// PvP HP is ten times the formula result, and the enemy side in PvP does the same, so
			// both sides stay on one scale.
			return CalculateValueForPlayer2(baseValue, _star, _level, _rank, _upPercent, _unitRating, false) * 10;
		}
		else
		{
			_star = DataManager.ins.GetHeroStar(_unitCode);
			_level = DataManager.ins.GetHeroLevel(_unitCode);
			var _position = DicHero.dicData[_unitCode].position;
			_upPercent = RelicManager.ins.GetHpUp(_position);
		}
		return CalculateValueForPlayer2(baseValue, _star, _level, _rank, _upPercent, _unitRating, false);
	}

	static int DungeonGradeToEnemyStage2()
	{
		// Grade squared times 7, so grade 3 maps to stage 63.
		return (DungeonManager.currentDungeonGrade * DungeonManager.currentDungeonGrade) * 7;
	}

	static int DungeonGradeToEnemyStar()
	{
		// Grades 1 to 30 give star 1, grades 31 to 60 give star 2, and so on.
		int n = (DungeonManager.currentDungeonGrade - 1) / 30;
		return n + 1;
	}

	public static BigInt Hero_HP_Enemy(int _unitCode, int _unitRating, EnemyUnit _enmeyUnit)
	{
		// Enemy HP uses CalculateValueForEnemy_HP rather than the shared stat formula, and reads
		// boss status from the unit.
		var info = DicHero.dicData[_unitCode];

		var baseValue = DicHero.dicData[_unitCode].dicInfoByRating[_unitRating].hp;
		int _relicDown = 0;
		if (GameInfo.gameMode == GameMode.PvP)
		{
			int _star1 = 1;
			int _star2 = PvpData.GetEnemyHeroStar(_unitCode);
			int _upPercent = 0;
			int _rank = DicHero.GetRank(_unitCode);
			return CalculateValueForPlayer2(baseValue, _star1, _star2, _rank, _upPercent, _unitRating,true) * 10;
		}
		else
		{
			// Stage starts at 1, but the switch always overwrites it.
			int stage = 1;
			switch (GameInfo.gameMode)
			{
				case GameMode.Dungeon:
					stage = DungeonGradeToEnemyStage2();
					break;
				default:
					stage = DataManager.ins.stage;
					break;
			}
			if (_enmeyUnit.isBoss)
			{
				_relicDown = RelicManager.ins.bossHpDown;
			}
			else
			{
				_relicDown = RelicManager.ins.minionHpDown;
			}
			if (GameInfo.gameMode == GameMode.Dungeon)
			{
				return CalculateValueForEnemy_HP(baseValue, stage, _relicDown, info.hero_category_1, _enmeyUnit.isBoss, DungeonGradeToEnemyStar());
			}
			else if(GameInfo.gameMode == GameMode.SingleBattle)
			{
				return CalculateValueForEnemy_HP(baseValue, stage, _relicDown, info.hero_category_1, _enmeyUnit.isBoss, 1);
			}
		}
		// Modes other than PvP, Dungeon and SingleBattle fall through to an HP of 1.
		return new BigInt(1);
	}

	/// <summary>
	/// Training time grows with the square of the star, with steeper coefficients for lower rank
	/// numbers. Star 2 at rank 4 gives 46 + 16 × 4 = 110, and a rank outside 1 to 4 gives 0.
	/// </summary>
	public static int Training_Into_Time_Calculation(int _heroId)
	{
		int _time = 0;
		switch (DicHero.GetRank(_heroId))
		{
			case 4:
				_time = 46 + 16 * (DataManager.ins.GetHeroStar(_heroId) * DataManager.ins.GetHeroStar(_heroId));
				break;
			case 3:
				_time = 72 + 48 * (DataManager.ins.GetHeroStar(_heroId) * DataManager.ins.GetHeroStar(_heroId));
				break;
			case 2:
				_time = -65 + 245 * (DataManager.ins.GetHeroStar(_heroId) * DataManager.ins.GetHeroStar(_heroId));				
				break;
			case 1:
				_time = -495 + 735 * (DataManager.ins.GetHeroStar(_heroId) * DataManager.ins.GetHeroStar(_heroId));				
				break;
		}

		return _time;
	}

	public static int Training_Into_Jewel_Calculation(int _min)
	{
		// Integer division means 1000 minutes cost 26 jewels and anything under 39 minutes costs
		// 0.
		return _min*26/1000;
	}

	public static int Training_Immediately_Require_Jewel(int _heroId)
	{
		int _jewel = 0;
		var _date = DataManager.ins.GetTrainingTime(_heroId);
		// Remaining minutes are truncated to an int before the rate is applied, so 100 minutes
		// left costs 23 jewels. A result of exactly 0 is raised to 1.
		_jewel = (int)(_date - PRealDate.Time).TotalMinutes * 234 / 1000;
		if (_jewel == 0)
		{
			_jewel = 1;
		}
		return _jewel;
	}

	public static int Expedition_Immediately_Require_Jewl(int _index)
	{
		// The cost depends only on the summed stars of the expedition heroes; 10 stars cost 170.
		var _ele = DataManager.ins.GetExpedition(_index);

		// (75 + 원정 히어로의 별) * 2
		int _jewel = (75 + ExpeditionManager.AddHerosStar(_ele.heros)) * 2;
		return _jewel;
	}

	public static bool IsInTime(DateTime t1, DateTime t2)
	{
		// Both bounds are exclusive, so a window whose start or end equals the current time
		// reports false.
		if (DateTime.Compare(t1, PRealDate.Time) < 0 && DateTime.Compare(t2, PRealDate.Time) > 0)
		{
			return true;
		}
		return false;
	}

	public static bool IsEndTime(DateTime t1)
	{
		// True once t1 is strictly in the past.
		if (DateTime.Compare(t1, PRealDate.Time) < 0)
		{
			return true;
		}
		return false;
	}

	public static bool IsStartTime(DateTime t1)
	{
		// True while t1 is still in the future.
		if (DateTime.Compare(t1, PRealDate.Time) > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the sign from DateTime.Compare: negative when t1 is earlier, zero when equal,
	/// positive when later.
	/// </summary>
	public static int CompareTime(DateTime t1, DateTime t2)
	{
		return DateTime.Compare(t1, t2);
	}
}

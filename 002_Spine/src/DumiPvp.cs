/*
 * Scores and random lineup values for a PvP opponent. CalculateStartPoint weights each star value
 * by a rating multiplier that doubles per level, and GetTotal sums a list. The GetRandom methods
 * return five values whose ranges grow as the count passes thresholds such as 500, 1000 and 1500.
 * Inputs are ';'-separated integers, and Unity's integer Random.Range excludes its upper bound.
 */
using System.Collections.Generic;
using UnityEngine;


public class DumiPvp : MonoBehaviour
{
	/// <summary>
	/// Rating needs at least as many entries as star, and every segment must parse as an integer,
	/// so a trailing ';' throws. Example: stars "3;5" with ratings "2;4" give 3*2 + 5*8 = 46.
	/// </summary>
	int CalculateStartPoint(string _starString, string _ratingString)
	{
		List<int> star = new List<int>();
		List<int> rating = new List<int>();
		string[] split1 = _starString.Split(';');
		for (int i = 0; i < split1.Length; i++)
		{
			star.Add(int.Parse(split1[i]));
		}
		string[] split2 = _ratingString.Split(';');
		for (int i = 0; i < split2.Length; i++)
		{
			rating.Add(int.Parse(split2[i]));
		}
		//计算得分
		int startPoint = 0;
		for (int i = 0; i < star.Count; i++)
		{
			int s = star[i];
			int r = rating[i];
			int rb = 1;
			// Ratings 1 to 4 map to 1, 2, 4 and 8, and any other rating counts as 1.
			switch (r)
			{
				case 1:
					rb = 1;
					break;
				case 2:
					rb = 2;
					break;
				case 3:
					rb = 4;
					break;
				case 4:
					rb = 8;
					break;
				default:
					rb = 1;
					break;
			}
			startPoint += s * rb;
		}
		return startPoint;
	}

	int GetLeaderBuff(int _leaderLevel)
	{
		return _leaderLevel * 20;
	}

	int GetTotal(string _str)
	{
		string[] skill = _str.Split(';');
		int total = 0;
		for (int i = 0; i < skill.Length; i++)
		{
			total += int.Parse(skill[i]);
		}
		return total;
	}

	List<int> GetRandomSkill(int _count)
	{
		int s = 1;
		int e = 5;
		if (_count <= 500)
		{
			s = 1; e = 50;
		}
		else if (_count <= 1000)
		{
			s = 50; e = 300;
		}
		else if (_count <= 1500)
		{
			s = 100; e = 400;
		}
		else
		{
			s = 200; e = 400;
		}
		List<int> rtn = new List<int>();
		for (int i = 0; i < 5; i++)
		{
			rtn.Add(Random.Range(s, e));
		}
		return rtn;
	}

	List<int> GetRandomStar(int _count)
	{
		int s = 1;
		int e = 5;
		if (_count <= 200)
		{
			s = 1; e = 3;
		}
		else if (_count <= 500)
		{
			s = 1; e = 7;
		}
		else if (_count <= 1000)
		{
			s = 1; e = 14;
		}
		else if (_count <= 1500)
		{
			s = 7; e = 21;
		}
		else
		{
			s = 20; e = 30;
		}
		List<int> rtn = new List<int>();
		for (int i = 0; i < 5; i++)
		{
			rtn.Add(Random.Range(s, e));
		}
		return rtn;
	}

	List<int> GetRandomRating(int _count)
	{
		int s = 1;
		int e = 5;
		if (_count < 200)
		{
			s = 1; e = 2;
		}
		else if (_count <= 500)
		{
			s = 1; e = 3;
		}
		else if (_count <= 1000)
		{
			s = 1; e = 4;
		}
		else if (_count <= 1500)
		{
			s = 2; e = 5;
		}
		else
		{
			s = 4; e = 5;
		}
		List<int> rtn = new List<int>();
		for (int i = 0; i < 5; i++)
		{
			rtn.Add(Random.Range(s, e));
		}
		return rtn;
	}

	int GetRanomLeaderLevel(int _count)
	{
		int s = 1;
		int e = 5;

		if (_count <= 500)
		{
			s = 1; e = 50;
		}
		else if (_count <= 1000)
		{
			s = 30; e = 100;
		}
		else if (_count <= 1500)
		{
			s = 80; e = 150;
		}
		else
		{
			s = 100; e = 200;
		}

		return Random.Range(s, e);
	}

	//随机数，用来随机英雄
	List<int> GetRandomHeros()
	{
		List<int> rtn = new List<int>();
		for (int i = 0; i < 5; i++)
		{
			int rd = Random.Range(0, DicHero.allHerosForUserGive.Count);
			int id = DicHero.allHerosForUserGive[rd].id;
			// A duplicate id repeats the step, so five distinct ids come back. The loop only ends
			// if allHerosForUserGive holds at least five distinct ids.
			if (!rtn.Contains(id))
			{
				rtn.Add(id);
			}
			else
			{
				i--;
			}
		}
		return rtn;
	}

	//随机领导
	int GetRandomLeader()
	{
		// The upper bound is excluded, so the result is 1 to 4.
		return Random.Range(1, 5);
	}
}

/*
 * Builds the PvP matchmaking request from local game state. FillAuto copies the id, name and
 * leader data, and turns the equipped hero list into list-strings of heroes, stars, ratings and
 * skill levels along with their totals. It then sums a per-hero score into startPoint. Until
 * FillAuto runs, every field keeps its default.
 */
using System;
using UnityEngine;

[Serializable]
public class Request_PvpMatching {
	
	// 닉네임
	public string id = string.Empty;
	public string user_name = string.Empty;
	
	/// <summary>
	/// 리더캐릭터 idx
	/// </summary>
	public int leader = 1;
	public int leader_level = 1;
	public int leader_buff = 1;
	public string heros = string.Empty;
	public string star = string.Empty;
	public int total_star = 0;
	public string rating = string.Empty;
	public int total_rating = 0;
	public string skill = string.Empty;
	public int startPoint = 0;
	
	
	public Request_PvpMatching() { }
	
	public void FillAuto() {
		// id
		id = DataManager.gameId;
		user_name = DataManager.userName;
		
		// Without a leader, 0 is stored instead of the default 1.
		if(IxvedexLeader.HasLeader()) {
			leader = DataManager.ins.leader;
		} else {
			leader = 0;
		}
		
		leader_level	= IxvedexLeader.GetLeaderLevel();
		leader_buff		= int.Parse(RebirthManager.rebirthAtkUp.ToString());
		
		heros 		= NetManager2.ListToString(PvpData.myEquipHeros);
		star		= NetManager2.ListToString(IxvedexHero.GetStarList(PvpData.myEquipHeros));
		total_star	= IxvedexHero.GetTotalStar(PvpData.myEquipHeros);
		
		rating		= NetManager2.ListToString(IxvedexHero.GetRatingList(PvpData.myEquipHeros));
		total_rating = IxvedexHero.GetTotalRating(PvpData.myEquipHeros);
		
		skill		= NetManager2.ListToString(IxvedexHero.GetSkillLevelList(PvpData.myEquipHeros));
		
		
        #region 슈퍼스타 계산
		
        // Reset so that a repeated FillAuto call does not add onto an old score.
        this.startPoint = 0;
		
		for(int i=0; i<PvpData.myEquipHeros.Count; i++) {
			
			int heroIdx = PvpData.myEquipHeros[i];
            // A hero index of 0 adds nothing to the score.
            if(heroIdx == 0) continue;
			
			int heroStar	= DataManager.ins.GetHeroStar(heroIdx);
			int heroRating	= DataManager.ins.GetUnitRating(heroIdx);
			int heroRank	= DicHero.GetRank(heroIdx);
			
			
            int ratingCalc = 1;
            // Ratings 1 to 4 double at each step (1, 2, 4, 8); any other rating counts as 1.
            switch(heroRating) {
			case 1:
				ratingCalc = 1;
				break;
			case 2:
				ratingCalc = 2;
				break;
			case 3:
				ratingCalc = 4;
				break;
			case 4:
				ratingCalc = 8;
				break;
			default:
				ratingCalc = 1;
				break;
			}
			
            // Rank becomes a weight: rank 1 gives 25, rank 2 gives 20, rank 3 gives 15, and any
            // other rank gives 10.
            switch(heroRank) {
			case 1:
				heroRank = 25;
				break;
			case 2:
				heroRank = 20;
				break;
			case 3:
				heroRank = 15;
				break;
			case 4:
				heroRank = 10;
				break;
			default:
				heroRank = 10;
				break;
			}
			
			// Example: star 3, rating 3 (x4) and rank 1 (25) give 3*4*25/10 = 30. Because of
			// integer division, star 1, rating 1 and rank 3 give 15/10 = 1.
			startPoint += heroStar * ratingCalc * heroRank / 10;
		}
		
        #endregion
	}
}

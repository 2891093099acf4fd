/*
 * Fills one part of a PvP screen for one side, player or enemy, chosen by updateType. The parts
 * are the nickname, the point total, a message based on the last winner, the points from the last
 * result, or five hero slots. UpdateDisplay stores the side and then dispatches. The text cases
 * write to a UILabel taken once from target[0] and cached, while HeroState drives a
 * BranchHeroState on each of target[0] through target[4]. Data comes from PvpData, the matching
 * response in NetManager2 and, for the player's own heroes, DataManager and UnitManager.
 */
using System.Collections.Generic;

using UnityEngine;

public class AntPvp : MonoBehaviour {

    public EUnitSide unitSide;

	public AntPvpType updateType;

	bool mInitlized;

    /// <summary>
    /// Cached on first use from target[0] and shared by all text cases, so target[0] must hold a
    /// UILabel.
    /// </summary>
    UILabel lb1;

    public GameObject[] target;

    void SetInfo(EUnitSide _unitSide)
    {
        unitSide = _unitSide;

        mInitlized = true;
    }

	public void UpdateDisplay(EUnitSide _unitSide)
	{
        SetInfo(_unitSide);

		switch (updateType)
		{
        case AntPvpType.NickName:
            Update_NickName();
            break;
        case AntPvpType.HeroState:
            Update_HeroState();
            break;
        case AntPvpType.WinState:
            Update_WinState();
            break;
        case AntPvpType.PvpResultPoint:
            Update_PvpResultPoint();
            break;
        case AntPvpType.PvpPoint:
            Update_PvpPoint();
            break;
        default:
            break;
        }
		
	}

    void Update_PvpPoint()
    {
        if (lb1 == null)
            lb1 = target[0].GetComponent<UILabel>();

        // For a side other than Player or Enemy, the text is left as it was.
        if (unitSide == EUnitSide.Player)
            lb1.text = "point " + PvpData.myPoint;
        else if(unitSide == EUnitSide.Enemy)
            lb1.text = "point " + PvpData.enemyPoint;
    }

    void Update_PvpResultPoint()
    {
        if (lb1 == null)
            lb1 = target[0].GetComponent<UILabel>();

        // When no winner is recorded, the message is shown with 0.
        if (PvpData.lastWinner == EUnitSide.None)
        {
            lb1.text = string.Format(DicMsg.ToMsg(20379), 0);
        }
        else if ( PvpData.lastWinner == unitSide)
        {
            // On a player win, the points grow with how far the enemy's point total was above the
            // player's.
            if (unitSide == EUnitSide.Player)
            {
                int enemyPoint = NetManager2.response_pvpMatching.enemyPoint;
                int myPoint = NetManager2.response_pvpMatching.myPoint;

                int point = 0;

                // Example: enemy 110 and player 100 give (110 - 100) / 3 = 3 by integer division,
                // plus 1, so 4. An enemy total at or below the player's gives 1.
                if (enemyPoint - myPoint <= 0)
                    point = 1;
                
                else
                {
					point = enemyPoint - myPoint;
					point /= 3;
                    point++;
                    
                }

                lb1.text = string.Format(DicMsg.ToMsg(20379), point);
            }

            else if (unitSide == EUnitSide.Enemy && NetManager2.response_pvpMatching.enemyLastWin == 1)
            {
                // An enemy win with the response's enemyLastWin equal to 1 shows 2; any other
                // enemy win shows 1.
                lb1.text = string.Format(DicMsg.ToMsg(20379), 2);
            }
            else
            {
                lb1.text = string.Format(DicMsg.ToMsg(20379), 1);
            }
        }
        else
        {
            // The side that did not win is shown with -1.
            lb1.text = string.Format(DicMsg.ToMsg(20379), -1);
        }
    }

    void Update_WinState()
    {
        if (lb1 == null)
            lb1 = target[0].GetComponent<UILabel>();

        // This side is checked first, then None; any other winner value uses the third message.
        if (PvpData.lastWinner == unitSide)
            lb1.text = DicMsg.ToMsg(20372);
        else if (PvpData.lastWinner == EUnitSide.None)
            lb1.text = DicMsg.ToMsg(20374);
        else
            lb1.text = DicMsg.ToMsg(20373);
    }

    void Update_NickName()
    {
        if (lb1 == null)
            lb1 = target[0].GetComponent<UILabel>();

        if (unitSide == EUnitSide.Player)
            lb1.text = DataManager.userName;
        else if (unitSide == EUnitSide.Enemy)
            lb1.text = PvpData.enemyNickName;
    }

    void Update_HeroState()
    {
        List<int> heros = null;

        if (unitSide == EUnitSide.Player)
        {
            heros = PvpData.myEquipHeros;

            // Always fills five slots, so target must hold at least five entries, each with a
            // BranchHeroState. Slots past the end of the hero list get id, level and rank 0 and
            // are marked dead.
            for (int i = 0; i < 5; i++)
            {
                if (i < heros.Count)
                {
                    bool isDie = false;

                    int level = DataManager.ins.GetHeroStar(heros[i]);
                    int index = heros[i];
                    int rank = DataManager.ins.GetUnitRating(heros[i]);

                    PlayerUnit unit =  UnitManager.ins.GetPlayerHero(heros[i]);
                    // A hero with no unit in UnitManager, or one whose unit is marked dead, is
                    // shown as dead.
                    if (unit == null || unit.isDead) isDie = true;

                    var script = target[i].GetComponent<BranchHeroState>();
                    script.UpdateDisplay(index, level, rank, isDie);

                }
                else
                {
                    var script = target[i].GetComponent<BranchHeroState>();
                    script.UpdateDisplay(0, 0, 0, true);

                }
            }



        }
        else if(unitSide == EUnitSide.Enemy)
        {
            heros = PvpData.enemyEquipHeros;

            for (int i = 0; i < 5; i++)
            {
                if (i < heros.Count)
                {
                    bool isDie = false;

                    // Enemy star and rating come from PvpData, not from DataManager.
                    int level = PvpData.GetEnemyHeroStar(heros[i]);
                    int index = heros[i];
                    int rank = PvpData.GetEnemyHeroRating(heros[i]);

                    HeroUnit unit = UnitManager.ins.GetEnemyUnit(heros[i]);
                    if (unit == null || unit.isDead) isDie = true;

                    var script = target[i].GetComponent<BranchHeroState>();
                    script.UpdateDisplay(index, level, rank, isDie);
                }
                else
                {
                    var script = target[i].GetComponent<BranchHeroState>();
                    script.UpdateDisplay(0, 0, 0, true);
                }
            }
        }
        
    }


}

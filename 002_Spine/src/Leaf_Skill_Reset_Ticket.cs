/*
 * Shows the skill reset ticket count in lbStar; the hero id is not used.
 */
using UnityEngine;
using Ixvedex;

public class Leaf_Skill_Reset_Ticket : MonoBehaviour, Leaf_HeroInfo
{
	public UILabel lbStar;

	public void UpdateDisplay(int _heroId)
	{
		lbStar.text = DataManager.ins.GetSkill_Reset_Ticket().ToString();
	}

}

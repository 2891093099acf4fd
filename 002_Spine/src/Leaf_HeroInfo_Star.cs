/*
 * Shows the hero's star value from DataManager in lbStar.
 */
using UnityEngine;
using Ixvedex;

public class Leaf_HeroInfo_Star : MonoBehaviour, Leaf_HeroInfo
{
	public UILabel lbStar;


	public void UpdateDisplay(int _heroId)
	{
		lbStar.text = DataManager.ins.GetHeroStar(_heroId).ToString();
	}

}

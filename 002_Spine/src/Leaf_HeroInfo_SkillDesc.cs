/*
 * Builds a hero's skill description. The message template named by the hero's skillDesc is filled
 * with up to two numbers. skill_desc_1 and skill_desc_2 pick those numbers from the hero's first
 * and second skill sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ixvedex;


// LeafHeroInfo_SkillDesc
/// <summary>
/// desc update해주는 main program
/// struct 등으로 숫자 dictionary에서 읽어서 msg를 조합한다.
/// </summary>
public class Leaf_HeroInfo_SkillDesc : MonoBehaviour, Leaf_HeroInfo
{
	public UILabel lbValue;

	//skill_desc_1
	public void UpdateDisplay( int _heroId )
	{
		InfoHero _infoHero = DicHero.dicData[_heroId];

		//info에서 기본 desc를 읽고, 
		string str_orginal = DicMsg.ToMsg( int.Parse(DicHero.dicData[_heroId].skillDesc) );
		// Adds one-decimal formatting, so 12.34 shows as "12.3" and 12.0 as "12".
		str_orginal = str_orginal.Replace("{0}", "{0:0.#}");
		str_orginal = str_orginal.Replace("{1}", "{1:0.#}");

		//현재 1,2번의 스킬 정보 읽어서
		InfoSkillSet[] _skl = IxvedexSkill.GetAllSkillSet(_heroId);

		List<float>	lsData = new List<float>();

		// Codes 1 to 4 take the skill percentage, time, rate or the skill order's extra2. Any
		// other code adds nothing, so a lone second value lands in {0}.
		switch( _infoHero.skill_desc_1 ) 
		{
		case 1:
			lsData.Add(IxvedexHero.GetSkillPersent(EUnitSide.Player, _heroId, _skl[0] ));
			break;
		case 2:
			lsData.Add(_skl[0].skill_time);
			break;
		case 3:
			lsData.Add(_skl[0].skill_rate);
			break;
        case 4:
            lsData.Add(DicSkillOrder.dicData[_skl[0].skill_order].extra2);
            break;
		}
		switch( _infoHero.skill_desc_2 ) 
		{
		case 1:
			lsData.Add(IxvedexHero.GetSkillPersent(EUnitSide.Player, _heroId, _skl[1] ));
			break;
		case 2:
			lsData.Add(_skl[1].skill_time);
			break;
		case 3:
			lsData.Add(_skl[1].skill_rate);
			break;
        case 4:
            lsData.Add(DicSkillOrder.dicData[_skl[1].skill_order].extra2);
            break;
		}
		
		//대입한다.
		if( lsData.Count == 1 )
		{
			str_orginal = string.Format( str_orginal, lsData[0]);
		}
		else if( lsData.Count == 2 )
		{
			str_orginal = string.Format( str_orginal, lsData[0], lsData[1] );
		}
		else 
		{
			//안해도된다.
		}

		lbValue.text = str_orginal;
	}



}

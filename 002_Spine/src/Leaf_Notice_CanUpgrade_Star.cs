/*
 * Shows goMark only when NoticeGuide marks the hero at this position as able to upgrade stars.
 */
using UnityEngine;
using Ixvedex;

public class Leaf_Notice_CanUpgrade_Star : MonoBehaviour
{
	public int heroId;
	public int position;

	public GameObject goMark;
	
	public void UpdateDisplay()
	{
		if( NoticeGuide.ins.IsMarkedHero_CanUpgradeStar(position, heroId) )
			goMark.SetActive(true);
		else
			goMark.SetActive(false);
	}

}

/*
 * Fills one part of an achievement row from an id. updateType picks an icon, a title, progress or
 * reward text, a completed title, or showing target only while the achievement is unfinished.
 * UpdateAll pushes one id to every Leaf_Achievement under a transform, inactive ones included.
 * Each one fills its missing references from its own object before drawing.
 */
using UnityEngine;
using Ixvedex;

public enum ELeafAchievementType
{
	ICON			, //iconName
	TITLE			, //mission Title

	//proceeding
	PROCESS_TEXT	, //현재 진행 text
	REWARD_TEXT		, //보상 text

	//proceeding 진행중일때 off
	ACTIVE_WHEN_PROCEEDING,

	//complete
	COMPLETE_TITLE	, //완료 mission Title
}

//_id 를 입력받았을때 해당하는 icon, title, reward_value 등을 출력한다.
public class Leaf_Achievement : MonoBehaviour
{
	public ELeafAchievementType updateType;

	public UISprite mSt;
	public UILabel mLb;
	public GameObject target;

	//update all display
	public static void UpdateAll(Transform _tn, int _id)
	{
		// Passing true includes inactive children, whose Awake may not have run yet; this is why
		// UpdateDisplay attaches its references itself.
		Leaf_Achievement[] _items = _tn.GetComponentsInChildren<Leaf_Achievement>(true);

		foreach(Leaf_Achievement _item in _items)
		{
			_item.UpdateDisplay(_id);
		}
	}

	void Awake()
	{
		AttachItem();
	}

	void AttachItem()
	{
		if( mSt == null )
			mSt = GetComponent<UISprite>();

		if( mLb == null ) 
			mLb = GetComponent<UILabel>();

		// With no target assigned, ACTIVE_WHEN_PROCEEDING hides or shows this object itself.
		if( target == null )
			target = this.gameObject;
	}


	public void UpdateDisplay(int _id)
	{
		AttachItem();

		switch(updateType)
		{
		case ELeafAchievementType.ICON:

			mSt.spriteName = Ixvedex.IxvedexAchievement.GetIconName(_id);

			break;
		case ELeafAchievementType.TITLE:
			
			mLb.text = Ixvedex.IxvedexAchievement.GetTitle(_id);

			break;
		case ELeafAchievementType.PROCESS_TEXT:

			mLb.text = Ixvedex.IxvedexAchievement.GetProcessText(_id);

			break;
		case ELeafAchievementType.REWARD_TEXT:

			mLb.text = Ixvedex.IxvedexAchievement.GetRewardValueText(_id);

			break;
		case ELeafAchievementType.ACTIVE_WHEN_PROCEEDING:

			UpdateDisplay_ActiveWhenProceeding(_id);

			break;
		case ELeafAchievementType.COMPLETE_TITLE:
			
			mLb.text = Ixvedex.IxvedexAchievement.GetCompleteTitle(_id);

			break;

		}
	}

	public void UpdateDisplay_ActiveWhenProceeding(int _id)
	{
		// A complete achievement hides target and an unfinished one shows it; the activeSelf
		// checks skip calls that would change nothing.
		if(AchievementManager.IsComplete(_id))
		{
			//활성화 상태이면 끈다.
			if( target.activeSelf )
				target.SetActive(false);
		}
		else
		{
			//비활성화 상태이면 켠다.
			if( !target.activeSelf )
				target.SetActive(true );
		}

	}

}

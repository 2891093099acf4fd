/*
 * Shows activeTrue or activeFalse depending on whether a hero can currently be promoted,
 * star-upgraded or skill-upgraded, as chosen by updateTarget. The first UpdateDisplay while active
 * starts a loop that re-checks every half real second. Later calls only swap the hero id the loop
 * reads and redraw at once. Child colliders can follow the same result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ixvedex;

public enum UpdateTarget
{
	 //영웅 진급 100, 슬롯 경험치 100%
	HeroRatingUp,

	//강화재료 100 or 50%
	HeroStarUp,
	
	//leaf skill 100
	HeroSkillUp,
}

/// <summary>
/// true false 인 경우에 대한 스위칭을 한다.
/// </summary>
public class Leaf_HeroInfo_Switch : MonoBehaviour, Leaf_HeroInfo
{
	public GameObject activeTrue;
	public GameObject activeFalse;

	public UpdateTarget updateTarget;

	/// <summary>
	/// Set when the polling coroutine starts and cleared in OnDisable, so the next call after
	/// re-enabling starts polling again.
	/// </summary>
	bool mActive;
	int mHeroId;

	/// <summary>
	/// When true, every active Collider2D on this object and its children is enabled only while the
	/// check succeeds.
	/// </summary>
	public bool withCollider = true;



	public void UpdateDisplay(int _heroId)
	{
		if( base.gameObject.activeInHierarchy )
		{
			mHeroId = _heroId;
			if( mActive == false )
			{
				//처음인 경우
				mActive = true;
				StartCoroutine(UpdateRoutine());
			}
			else
			{
				//이미 수행중인 경우엔 코루틴 띄우지 말고, 한번만 update display하고 끝
				UpdateDisplay_ActiveOnOff(_heroId);
			}
		}
	}

	void OnDisable()
	{
		mActive = false;
	}


	void UpdateDisplay_ActiveOnOff(int _heroId)
	{
		bool _isTrue = false;
		switch(updateTarget)
		{
		case UpdateTarget.HeroRatingUp:
			//영웅 진급, 슬롯 경험치

			if( IxvedexHero.CanGradeUp(_heroId, true).isSuccess )
				_isTrue = true;
			else
				_isTrue = false;
			break;
		case UpdateTarget.HeroStarUp:

			if( IxvedexHero.CanUpgradeStar(_heroId).isSuccess )
				_isTrue = true;
			else
				_isTrue = false;
			break;
		case UpdateTarget.HeroSkillUp:
			
			if( IxvedexHero.CanUpgradeSkill(_heroId).isSuccess )
				_isTrue = true;
			else
				_isTrue = false;
			break;
		}

		if( _isTrue )
		{
			activeTrue.SetActive(true);
			activeFalse.SetActive(false);
		}
		else
		{
			activeTrue.SetActive(false);
			activeFalse.SetActive(true);
		}
		ProcessCollider(_isTrue);
	}
	void ProcessCollider(bool _isTrue)
	{
		//잔가우 처리
		if( withCollider == true )
		{
			//enable 처리
			Collider2D[] _cols = transform.GetComponentsInChildren<Collider2D>();
			foreach( Collider2D col in _cols)
			{
				col.enabled = _isTrue;
			}
		}

	}

	IEnumerator UpdateRoutine()
	{
		while(true )
		{
			UpdateDisplay_ActiveOnOff(mHeroId);

			yield return new WaitForSecondsRealtime(0.5f);
		}
	}
		
}

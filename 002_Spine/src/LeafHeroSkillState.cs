/*
 * Shows goCannotSkill while the assigned hero's skill is locked by a skill. SetHero moves the
 * actionNotice subscription from the old hero to the new one and refreshes. Later refreshes come
 * from skill attach and detach events. No hero, or a dead hero, hides the marker.
 */
using UnityEngine;

public class LeafHeroSkillState : MonoBehaviour {
	public GameObject goCannotSkill;

	private PlayerUnit mLastPlayerUnit;

	public void SetHero( PlayerUnit _playerUnit ) {
		if ( mLastPlayerUnit == _playerUnit ) {
			return;
		}

		// Unsubscribing before the swap keeps the previous hero's events from refreshing this
		// display.
		RevEvent();
		mLastPlayerUnit = _playerUnit;
		AddEvent();

		UpdateDisplay();
	}

	#region Common

	private void AddEvent() {
		if ( mLastPlayerUnit != null ) {
			mLastPlayerUnit.actionNotice.Add( new GameEventDelegate( OnHeroEvent_SkillCanBySkill ) );
		}
	}

	private void RevEvent() {
		if ( mLastPlayerUnit != null ) {
			mLastPlayerUnit.actionNotice.Rev( new GameEventDelegate( OnHeroEvent_SkillCanBySkill ) );
		}
	}

	#endregion

	#region OnHeroEvent

	private void OnHeroEvent_SkillCanBySkill( EAction _gameEvent, object _object ) {
		switch ( _gameEvent ) {
		case EAction.HERO_SKILL_ATTACHED:
		case EAction.HERO_SKILL_DETACHED:
			UpdateDisplay();
			break;
		}
	}

	#endregion

	private void UpdateDisplay() {
		if ( mLastPlayerUnit != null ) {
			// 죽으면 스킬은 항상 가능
			if ( mLastPlayerUnit.isDead ) {
				PUtil.SetActive( goCannotSkill, false );
				return;
			}
			
			// isLock alone decides the marker for a living hero.
			if ( mLastPlayerUnit.lockSkill_bySkill.isLock ) {
				PUtil.SetActive( goCannotSkill, true );
			} else {
				PUtil.SetActive( goCannotSkill, false );
			}
		} else {
			PUtil.SetActive( goCannotSkill, false );
		}
	}
}

/*
 * Shows guideTarget while the assigned hero, if it has the combo-attack skill, targets a hero that
 * is casting and can use its own skill right now. SetHero picks the hero and starts or stops a
 * polling loop. The loop re-checks every 0.5 s of real time. OnEnable restarts the loop, and
 * OnDisable stops it and hides the guide. mActiveRoutine keeps a single loop alive.
 */
using UnityEngine;
using System.Collections;

public class LeafHeroCancelCastingGuide : MonoBehaviour {
	public GameObject guideTarget;

	private PlayerUnit mLastPlayerUnit;
	private bool mActiveRoutine;

	public void SetHero(PlayerUnit _playerUnit) {
		// Passing the same hero again returns early, so a loop that is already running is left as
		// it is.
		if (mLastPlayerUnit == _playerUnit) {
			return;
		} else { 
			mLastPlayerUnit = _playerUnit;
		}

		if (mLastPlayerUnit != null) {
			if (IxvedexSkill.HasSkill_ComboAttack(mLastPlayerUnit.unitCode) == true) {
				StartUpdater();
			} else {
				StopUpdater();
			}
		} else {
			StopUpdater();
		}
	}

	private void StartUpdater() {
		if (mActiveRoutine == false) {
			mActiveRoutine = true;
			StartCoroutine(Co_UpdateDisplay());
		}
	}

	private void OnEnable() {
		if (mLastPlayerUnit != null && IxvedexSkill.HasSkill_ComboAttack(mLastPlayerUnit.unitCode) == true) {
			StartUpdater();
		}
	}

	private void OnDisable() {
		// Unity already halts coroutines on disable; going through StopUpdater also hides the
		// guide and clears mActiveRoutine, so OnEnable can start a fresh loop.
		StopUpdater();
	}

	private void StopUpdater() {
		PlayGuide(false);

		if (mActiveRoutine == true) {
			mActiveRoutine = false;
			StopAllCoroutines();
		}
	}

	private IEnumerator Co_UpdateDisplay() {
		while (true) {
			bool _activeGuide = false;
			if (mLastPlayerUnit != null) {
				// Targets are refreshed before hasTarget is read, so each tick checks the current
				// targets.
				mLastPlayerUnit.SetTargetForSkill();

				if (mLastPlayerUnit.fsmSkillPlayer.hasTarget) {
					var _targets = mLastPlayerUnit.fsmSkillPlayer.GetFirstTargets();
					foreach(var _target in _targets) {
						HeroUnit _heroTarget = _target as HeroUnit;

						if (_heroTarget.isCasting1 && mLastPlayerUnit.CanUseSkill(false) == eGameMessage.Success) {
							_activeGuide = true;
							break;
						}
					}
				}
			}

			PlayGuide(_activeGuide);

			// A real-time wait keeps the 0.5 s poll steady even when Time.timeScale is changed or
			// zero.
			yield return new WaitForSecondsRealtime(0.5f);
		}
	}

	private void PlayGuide(bool _active) {
		PUtil.SetActive(guideTarget, _active);
	}

}

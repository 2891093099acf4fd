/*
 * Upgrades the skill of the hero shown in UiHeroDetail. It upgrades once per call, or repeatedly
 * every 0.2 s of real time between BtnPress and BtnRelease. Each successful upgrade plays a sound,
 * refreshes the detail view and reports a touch to touchCounter.
 */
using System.Collections;
using UnityEngine;

public class LeafSkillLevelUp : MonoBehaviour {
	public TouchCounter touchCounter;
	public Transform targetLevelUpPack;
	public AudioClip clipUpgrade;

	private Coroutine CoAutoCoroutine;

	private void Awake() {
		touchCounter.onTouched += OnTouchedSkillLevelUp;
	}

	private void OnTouchedSkillLevelUp() {
	}

	#region Button

	public void BtnPress() {
		// Stopping any earlier loop first keeps a second press from running two repeat loops.
		if ( CoAutoCoroutine != null ) {
			StopCoroutine( CoAutoCoroutine );
		}
		CoAutoCoroutine = StartCoroutine( CoAutoClick() );
	}

	public void BtnRelease() {
		if ( CoAutoCoroutine != null ) {
			StopCoroutine( CoAutoCoroutine );
		}
	}

	#endregion

	private IEnumerator CoAutoClick() {
		while ( true ) {
			// The first upgrade happens right on press, before the first wait.
			BtnSkillLevelUp();

			yield return new WaitForSecondsRealtime( 0.2f );
		}
	}

	public void BtnSkillLevelUp() {
		int id = UiHeroDetail.ins.mHeroId;

		// A failed check skips the sound, refresh and touch count.
		if ( IxvedexHero.CanUpgradeSkill( id ).isSuccess ) {
			IxvedexHero.UpgradeSkill( id, null );
			PSoundManager.ins.PlayEffect_Mix( clipUpgrade );
			UiHeroDetail.ins.UpdateDisplay_ForSKillLevel();

			touchCounter.Touched();
		}
	}

	private void OnChangedSkillLevel() {
		UiHeroDetail.ins.UpdateDisplay_ForSKillLevel();
	}

}

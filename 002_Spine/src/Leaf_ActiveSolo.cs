/*
 * Turns this object on only when the last rebirth mode matches the mode named by leafActiveBy, and
 * off otherwise.
 */
using UnityEngine;

public class Leaf_ActiveSolo : MonoBehaviour, IUpdateDisplay {

	public LeafActiveBy leafActiveBy = LeafActiveBy.NULL;

	#region IUpdateDisplay implementation

	/// <summary>
	/// The argument is ignored; the state comes from IxvedexRebirth.ins.lastRebirthMode.
	/// </summary>
	public void UpdateDisplay( int _n ) {
		// NULL, and any value with no case below, leave visibility unchanged.
		if ( leafActiveBy == LeafActiveBy.NULL ) {
			return;
		}

		switch ( leafActiveBy ) {
		// Each case pairs one LeafActiveBy value with one RebirthWith value; LAST_REBIRTH_NOMAL
		// matches RebirthWith.NONE.
		case LeafActiveBy.LAST_REBIRTH_NOMAL:
			Update_RebirthNomal();
			break;
		case LeafActiveBy.LAST_REBIRTH_ADS_SP:
			Update_RebirthAdsSp();
			break;
		case LeafActiveBy.LAST_REBIRTH_ADS_GRADE_STONE:
			Update_RebirthAdsGradeStone();
			break;
		case LeafActiveBy.LAST_REBIRTH_JEM_X2:
			Update_RebirthJem();
			break;

		default:
			break;
		}
	}

	#endregion

	private void Update_RebirthNomal() {
		if ( IxvedexRebirth.ins.lastRebirthMode == RebirthWith.NONE ) {
			SetOn();
		} else {
			SetOff();
		}
	}

	private void Update_RebirthAdsSp() {
		if ( IxvedexRebirth.ins.lastRebirthMode == RebirthWith.ADS_FOR_SP ) {
			SetOn();
		} else {
			SetOff();
		}
	}

	private void Update_RebirthAdsGradeStone() {
		if ( IxvedexRebirth.ins.lastRebirthMode == RebirthWith.ADS_FOR_GRADE_STONE ) {
			SetOn();
		} else {
			SetOff();
		}
	}

	private void Update_RebirthJem() {
		if ( IxvedexRebirth.ins.lastRebirthMode == RebirthWith.JEM_X2 ) {
			SetOn();
		} else {
			SetOff();
		}
	}

	/// <summary>
	/// Checking activeSelf first skips a SetActive call when the state already matches.
	/// </summary>
	private void SetOn() {
		if ( !gameObject.activeSelf ) {
			gameObject.SetActive( true );
		}
	}

	private void SetOff() {
		if ( gameObject.activeSelf ) {
			gameObject.SetActive( false );
		}
	}
}

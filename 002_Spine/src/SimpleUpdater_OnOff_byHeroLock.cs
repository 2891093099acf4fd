/*
 * Shows goTrue and hides goFalse when the player has the unit, and does the reverse when not.
 * Either object may be left unassigned.
 */
using UnityEngine;

public class SimpleUpdater_OnOff_byHeroLock : SimpleUpdater {
	public GameObject goTrue;
	public GameObject goFalse;

	public override void SimpleUpdate( int _unitId ) {
		if ( DataManager.ins.HasHero( _unitId ) ) {
			if ( goTrue != null ) {
				goTrue.SetActive( true );
			}
			
			if ( goFalse != null ) {
				goFalse.SetActive( false );
			}
		} else {
			if ( goTrue != null ) {
				goTrue.SetActive( false );
			}
			
			if ( goFalse != null ) {
				goFalse.SetActive( true );
			}
		}
	}
}

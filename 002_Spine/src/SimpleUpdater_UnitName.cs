/*
 * Sets the label, taken from this object if unassigned, to the message looked up by the unit id.
 */
using UnityEngine;

public class SimpleUpdater_UnitName : SimpleUpdater {
	public UILabel lbName;

	private void Awake() {
		if ( lbName == null ) {
			lbName = gameObject.GetComponent<UILabel>();
		}
	}

	public override void SimpleUpdate( int _unitId ) {
		if ( lbName != null ) {
			lbName.text = DicMsg.ToMsg( _unitId );
		}
	}
}

/*
 * Writes the hero's level after Msg.Lv; level 7 gives Msg.Lv followed by "7".
 */
using UnityEngine;

public class SimpleUpdater_Lv : SimpleUpdater {
	public UILabel lbLv;

	private void Awake() {
		if ( lbLv == null ) {
			lbLv = gameObject.GetComponent<UILabel>();
		}
	}

	public override void SimpleUpdate( int _unitId ) {
		lbLv.text = Msg.Lv + DataManager.ins.GetHeroLevel( _unitId );
	}
}

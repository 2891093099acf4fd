/*
 * Base for per-unit UI pieces; the static Update hands one unit id to every subclass under a
 * transform, inactive ones included.
 */
using UnityEngine;

public abstract class SimpleUpdater : MonoBehaviour {
	public static void Update( Transform _tn, int _unitId ) {
		var compList = _tn.GetComponentsInChildren<SimpleUpdater>( true );
		foreach ( var item in compList ) {
			item.SimpleUpdate( _unitId );
		}
	}
	public abstract void SimpleUpdate( int _unitId );
}

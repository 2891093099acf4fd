/*
 * Sets the UISprite, taken from this object if unassigned, to the emblem sprite for the given hero
 * id.
 */
using UnityEngine;

public class SimpleUpdater_Emblem : SimpleUpdater {
	public UISprite stEmblem;
	public bool useGrayEmblem = false;

	private void Awake() {
		if ( stEmblem == null ) {
			stEmblem = gameObject.GetComponent<UISprite>();
		}
	}

	public override void SimpleUpdate( int _unitId ) {
		stEmblem.spriteName = IxvedexEmblem.GetEmblemSpriteNameByHeroId( _unitId );
	}
}

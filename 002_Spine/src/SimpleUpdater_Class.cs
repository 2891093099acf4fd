/*
 * Shows a hero's class as label text and as a sprite. Awake falls back to components on the same
 * object, and either one may be absent.
 */
using UnityEngine;

public class SimpleUpdater_Class : SimpleUpdater {
	public UILabel lbLabel;
	public UISprite stSprite;

	private void Awake() {
		if ( lbLabel == null ) {
			lbLabel = gameObject.GetComponent<UILabel>();
		}
		if ( stSprite == null ) {
			stSprite = gameObject.GetComponent<UISprite>();
		}
	}

	public override void SimpleUpdate( int _heroId ) {
		if ( lbLabel != null ) {
			lbLabel.text = IxvedexHero.HeroClassToName( _heroId );
		}
		
		if ( stSprite != null ) {
			stSprite.spriteName = IxvedexUI.HeroClassToUiSpriteName( _heroId );
		}
	}
}

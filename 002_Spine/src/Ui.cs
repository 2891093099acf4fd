/*
 * Base for UI screens. ReadyUi caches the UIPanel and the "Body" child, turns Body on and hides
 * the screen, so that activating the screen later shows its body.
 */
using UnityEngine;

public class Ui : MonoBehaviour {
	protected UIPanel myPanel;
	protected Transform myBody;

	#region ReadyUi
	protected void ReadyUi() {
		myPanel = GetComponent<UIPanel>();
		
		myBody = transform.Find( "Body" );
		if ( myBody != null ) {
			myBody.gameObject.SetActive( true );
		}
		
		gameObject.SetActive( false );
	}
	#endregion
}

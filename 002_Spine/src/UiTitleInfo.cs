/*
 * Singleton message popup. Awake registers the instance, shows the body and hides the popup.
 * SetMessage shows the popup with the given text, and HideMessage hides it.
 */
using UnityEngine;

public class UiTitleInfo : MonoBehaviour {
	public static UiTitleInfo ins { get; private set; }

	public Transform body;
	public UILabel lbMessage;

	private void Awake() {
		ins = this;
		body.gameObject.SetActive( true );
		gameObject.SetActive( false );
	}

	private void OnDestroy() {
		if ( ins == this ) {
			ins = null;
		}
	}

	public void SetMessage( string _message ) {
		gameObject.SetActive( true );
		lbMessage.text = _message;
	}

	public void HideMessage() {
		gameObject.SetActive( false );
	}
}

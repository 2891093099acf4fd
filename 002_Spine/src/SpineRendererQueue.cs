/*
 * Two frames after enabling, or after ManualUpdate, sets the render queue of every material on
 * every child renderer, inactive ones included, to the panel's starting queue plus interval. For
 * example, 3000 plus 5 gives 3005.
 */
using UnityEngine;
using System.Collections;

public class SpineRendererQueue : MonoBehaviour {
	public UIPanel uiPanel;
	public int interval;

	void OnEnable() {
		StartCoroutine( CoChangeRenderQueue() );
	}

	public void ManualUpdate() {
		StartCoroutine( CoChangeRenderQueue() );
	}
	
	IEnumerator CoChangeRenderQueue() {
		yield return null;
		yield return null;

		Renderer[] _rdr = gameObject.GetComponentsInChildren<Renderer>( true );
		foreach ( var item in _rdr ) {
			// Reading Renderer.materials yields per-renderer material instances, so shared
			// materials are left untouched.
			for ( int i = 0; i < item.materials.Length; i++ ) {
				item.materials[i].renderQueue = uiPanel.startingRenderQueue + interval;
			}
		}
	}
}

/*
 * Fills a label with a rebirth value chosen by updateType. The static UpdateDisplay refreshes each
 * such component under a transform. Awake falls back to the UILabel and UISprite on the same
 * object.
 */
using UnityEngine;

public class Leaf_SimpleUpdater_Rebirth : MonoBehaviour {
	public UILabel lb;
	public UISprite st;
	public ESimpleUpdaterRebirth updateType;

	private void Awake() {
		if ( lb == null ) {
			lb = GetComponent<UILabel>();
		}
		if ( st == null ) {
			st = GetComponent<UISprite>();
		}
	}

	public static void UpdateDisplay( Transform _tn ) {
		// Without the includeInactive flag, components on inactive objects are skipped.
		Leaf_SimpleUpdater_Rebirth[] updater = _tn.GetComponentsInChildren<Leaf_SimpleUpdater_Rebirth>();
		foreach( var item in updater ) {
			item.UpdateDisplay();
		}
	}

	/// <summary>
	/// Values of updateType with no case leave the label unchanged.
	/// </summary>
	public void UpdateDisplay() {
		switch ( updateType ) {
		case ESimpleUpdaterRebirth.REBIRTH_COUNT:
			UpdateDisplay_RebirthCount();
			break;

		case ESimpleUpdaterRebirth.REBIRTH_WITH_JEM_COST:
			UpdateDisplay_RebirthWithJem_Cost();
			break;

		default:
			break;
		}
	}

	#region CommonUpdate

	private void UpdateDisplay_RebirthCount() {
		lb.text = DataManager.ins.rebirthCount.ToString();
	}

	private void UpdateDisplay_RebirthWithJem_Cost() {
		lb.text = 50.ToString();
	}

	#endregion
}

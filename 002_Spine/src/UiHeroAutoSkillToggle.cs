/*
 * Switches the saved auto-skill setting when its feature lock is off and tells UnitManager. The
 * button state shows the value and is also synced in Start.
 */
using UnityEngine;
public class UiHeroAutoSkillToggle : MonoBehaviour {
	public GameObject isLock;  // 게임 잠금 여부
	public PUiButtonState btnState;

	public static UiHeroAutoSkillToggle ins {get; private set;}
	private void Awake() {
		ins = this;
		isLock = transform.Find("Lock").gameObject;
		isLock.SetActive(false);
	}
	private void OnDestroy() {
		if ( ins == this ) ins = null;
	}
	private void Start() {
		Update_PuiButtonState();
	}
	public void BtnAutoSkill_ValueChanged() {

		if ( !GameLock.ins.lock_autoSkill.isLock ) {
			DataManager.ins.isAutoSkillOn = !DataManager.ins.isAutoSkillOn;

			UnitManager.ins.AutoSkill_ValueChanged();
			Update_PuiButtonState();
		}
	}
	private void Update_PuiButtonState() {
		// Skipped while DataManager does not yet exist.
		if ( DataManager.ins != null ) {
			btnState.SetActive( DataManager.ins.isAutoSkillOn );
		}
	}
}

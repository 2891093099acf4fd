/*
 * Keeps a saved count of ad skips and raises onChangedCount after every change so listeners can
 * refresh.
 */
using UnityEngine;

public class ShopItem_Auto_SkipAds : MonoBehaviour {
	// ========== Key
	const string KEY_SKIP_COUNT = "key_auto_skipCount1";
	// ========== Callback
	public event System.Action onChangedCount = () => { };
	// ========== Ins
	public static ShopItem_Auto_SkipAds ins { get; private set; }
	// ========== 
	public int skipCount { get; private set; }

	// ========================================
	void Awake() {
		ins = this;

	}

	void OnDestroy() {
		if (ins == this) {
			ins = null;
		}
	}

	public bool hasSkipCount { get { return skipCount > 0; }}
	public void PlusSkipCount(int _count) {
		skipCount += _count;

		onChangedCount();
	}
	public void UseSkipCount() {
		// Decrements but clamps at zero, so using a skip with 0 left keeps 0 and still fires the
		// event.
		skipCount--;
		skipCount = Mathf.Max(0, skipCount);

		onChangedCount();
	}
	// ========== 
	public void Save(PSaveKit _kit) {
		_kit.SetInt(KEY_SKIP_COUNT, skipCount);
	}

	public void Load(PSaveKit _kit) {
		skipCount = _kit.GetInt(KEY_SKIP_COUNT, 0);
	}

}

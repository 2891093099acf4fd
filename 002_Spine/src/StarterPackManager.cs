/// <summary>
/// Holds static flags that decide whether the starter pack offer may appear: CanIShow needs the
/// pack unpurchased, showing not turned off by SetNeverShow, and UiStarterPack.showCount at zero.
/// Both flags are saved and loaded.
/// </summary>
public class StarterPackManager {

	const string KEY_STARTER_PACK_SHOW = "key_sp_di922";
	const string KEY_PURCHASED_STARTER_PACK = "key_sp_k924k";

	static bool mCanShowStarterPack = true; 

	public static void Save(PSaveKit _kit) {
		_kit.SetBool(KEY_STARTER_PACK_SHOW, mCanShowStarterPack);
		_kit.SetBool(KEY_PURCHASED_STARTER_PACK, purchasedStarterPack);
	}

	public static void Load(PSaveKit _kit) {
        // A missing key leaves showing enabled.
        mCanShowStarterPack = _kit.GetBool(KEY_STARTER_PACK_SHOW, true);
		purchasedStarterPack = _kit.GetBool(KEY_PURCHASED_STARTER_PACK);
	}

	public static void SetNeverShow() {
		mCanShowStarterPack = false;
	}

	public static bool CanIShow() {
		if (!purchasedStarterPack) {
			if (mCanShowStarterPack) {
				if (UiStarterPack.showCount == 0) {
					return true;
				}
			}
		}

		return false;
	}

	public static bool IsPurchased() {
		return purchasedStarterPack;
	}

	public static bool IsStarterPack(InfoShopPack _info) {
		return IsStarterPack(_info.index);
	}

	public static bool IsStarterPack(int _index) {
		// Only shop pack index 1 counts as the starter pack.
		if (_index == 1) {
			return true;
		} else {
			return false;
		}
	}

	public static bool purchasedStarterPack { get; private set; }

	public static void PuchasedStarterPack() {
		purchasedStarterPack = true;
	}

}

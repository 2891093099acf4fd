/// <summary>
/// Shop tabs.
/// </summary>
public enum UiShopMenuType
{
	None, // no tab: UiShop.lastMenuType starts here, so the first SetMenu(Package) is not skipped
	Package,
	Jem,
	Resource,
	AbilityUp,
	Auto,
}

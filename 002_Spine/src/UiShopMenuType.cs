/// <summary>
/// Shop tabs.
/// </summary>
public enum UiShopMenuType
{
	Package,
	Jem,
	Resource,
	AbilityUp,
	Auto,
}

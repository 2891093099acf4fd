/// <summary>
/// A timed shop item whose remaining time UiShopItemRemainItem shows.
/// </summary>
public interface IShopRemainItem
{
	bool isPlaying { get; }
	float remainTime { get; }
}

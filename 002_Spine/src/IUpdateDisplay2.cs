/// <summary>
/// Parameterless twin of IUpdateDisplay, called by MessageManager.
/// </summary>
public interface IUpdateDisplay2
{
	void UpdateDisplay();
}

/// <summary>
/// One back-key handler registered with PBackKey.
/// </summary>
[System.Serializable]
public class BackInfo
{
	public int depth;
	public System.Action action;
}

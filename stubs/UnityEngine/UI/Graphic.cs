// Stand-in for UnityEngine.UI (the scripts only import the namespace; its base UI element is enough).
namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
	}
}

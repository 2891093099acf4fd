// Stand-in for UnityEngine.EventSystems (the scripts only import the namespace; the event system itself is enough).
namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
	}
}

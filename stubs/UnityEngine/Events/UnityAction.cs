// Stand-in for UnityEngine.Events (the scripts only import the namespace; its callback type is enough).
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

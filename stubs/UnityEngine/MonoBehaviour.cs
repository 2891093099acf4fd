// Stand-in for UnityEngine.MonoBehaviour: a script component; its messages (Awake, Start, Update...) are called by the Player.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledState;
		internal Player.Messages msgs;
		internal System.Action update, lateUpdate;

		public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine, null);
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.Stop(); }
		public void StopAllCoroutines() => Player.StopCoroutines(this);

		public static void print(object message) => Debug.Log(message);
	}
}

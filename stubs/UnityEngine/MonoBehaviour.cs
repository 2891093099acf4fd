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
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = null;
			for (var t = GetType(); m == null && t != null; t = t.BaseType)
				m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var e = (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return Player.StartCoroutine(this, e, methodName);
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.Stop(); }
		public void StopCoroutine(IEnumerator routine) { foreach (var c in Player.coroutines.ToArray()) if (c.owner == this && c.root == routine) c.Stop(); }
		public void StopCoroutine(string methodName) { foreach (var c in Player.coroutines.ToArray()) if (c.owner == this && c.method == methodName) c.Stop(); }
		public void StopAllCoroutines() => Player.StopCoroutines(this);

		public static void print(object message) => Debug.Log(message);
	}
}

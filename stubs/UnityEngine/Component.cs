// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: what is attached to a GameObject.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A component reaches its GameObject through go. Behaviour.enabled tells Player about a change
	/// only when the component is a MonoBehaviour.
	/// </summary>
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }

		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get => enabledFlag;
			set { if (enabledFlag == value) return; enabledFlag = value; if (this is MonoBehaviour b) Player.EnabledChanged(b); }
		}
	}
}

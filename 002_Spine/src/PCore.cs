/*
 * Creates the instance lazily on the first read of ins and caches its transform; OnDestroy clears
 * the reference, so the next read builds a new one.
 */
using UnityEngine;


public class PCore : MonoBehaviour
{
	private static PCore _ins;
	
	public static PCore ins
	{
		get
		{
			if( _ins != null)
				return _ins;

			GameObject go = new GameObject("PCore");
			_ins = go.AddComponent< PCore>();
			_ins.Initialize();
			return _ins;
		}
	}

	public Transform tn;

	void Initialize()
	{
		tn = transform;
	}

	private void OnDestroy()
	{
		if( _ins == this)
			_ins = null;
	}
}

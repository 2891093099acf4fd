/*
 * Destroys its GameObject autoKillDelay seconds of scaled time after Start, or at once if the
 * component or object is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PAutoKill : MonoBehaviour
{
	public float autoKillDelay = 5.0f;

	void Start()
	{
		StartCoroutine(Co_DelayKill());
	}

	IEnumerator Co_DelayKill()
	{
		yield return new WaitForSeconds(autoKillDelay);
		Destroy(gameObject);
	}

	void OnDisable()
	{
		Destroy(gameObject);
	}
}

/*
 * Activates every object in targets each time this component is enabled, either at once when delay
 * is exactly zero or after delay seconds of scaled game time.
 */
using System.Collections;
using UnityEngine;

public class EffectActive : MonoBehaviour
{
	public float delay;

	public GameObject[] targets;

	public void OnEnable()
	{
		StartCoroutine(CoDelayActive());
	}

	private IEnumerator CoDelayActive()
	{
		if (delay == 0f)
		{
			ActiveTargetObjects();
			yield break;
		}
		yield return new WaitForSeconds(delay);
		ActiveTargetObjects();
	}

	private void ActiveTargetObjects()
	{
		GameObject[] array = targets;
		foreach (GameObject gameObject in array)
		{
			gameObject.SetActive(value: true);
		}
	}
}

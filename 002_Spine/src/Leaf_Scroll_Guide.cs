/*
 * Hints that a list can be scrolled. Play shows the guide unless it ended earlier. A coroutine
 * then polls tnTarget every 0.1 real seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Leaf_Scroll_Guide : MonoBehaviour
{
	public Transform tnTarget;
	public GameObject goArrow;

	public Animation mAnimation;

	public bool mGuideEnd;

	void Awake()
	{
		gameObject.SetActive(false);
		goArrow.SetActive(false);
	}

	public void Play()
	{
		if( mGuideEnd )
		{
			Stop();
		}
		else
		{
			gameObject.SetActive(true);
			goArrow.SetActive(false);

			StartCoroutine(CheckRoutine());
		}

	}

	IEnumerator CheckRoutine()
	{
		Vector3 _startPos = tnTarget.position;

		float _processTime = 0f;

		while(true)
		{
			_processTime+=0.1f;

			yield return new WaitForSecondsRealtime(0.1f);

			// Any movement sets mGuideEnd, so later Play calls just hide the guide.
			if( _startPos != tnTarget.position )
			{
				mGuideEnd = true;
				Stop();
				yield break;
			}

			// After fifty polls, 5 seconds, without movement, the arrow is shown and its animation
			// plays while polling continues.
			if( _processTime >= 5f )
				break;
		}

		goArrow.SetActive(true);

		mAnimation.Play();

		while(true)
		{
			yield return new WaitForSecondsRealtime(0.1f);

			if( _startPos != tnTarget.position )
			{
				mGuideEnd = true;
				Stop();
				yield break;
			}
		}
	}

	public void Stop()
	{
		gameObject.SetActive(false);
	}


}

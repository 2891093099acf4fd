/*
 * Keeps the last three touch times, flags fast tapping, then raises onTouched.
 */
using System.Collections.Generic;
using UnityEngine;

public class TouchCounter : MonoBehaviour {
	/// <summary>
	/// Starting with an empty handler lets Invoke run with no subscribers.
	/// </summary>
	public event System.Action onTouched = () => { };

	public float touchSpeed;
	public bool isFastTouch;
	public List<float> touchTimeList = new List<float>();

	private void TouchTimeAdd() {
		touchTimeList.Add( Time.realtimeSinceStartup );

		if ( touchTimeList.Count > 3 ) {
			touchTimeList.RemoveAt( 0 );
		}
	}

	private void CalTouchSpeed() {
		if ( touchTimeList.Count < 3 ) {
			isFastTouch = false;
			return;
		}

		touchSpeed = 0f;

		float _before = 0f;

		for ( int i = 0; i < touchTimeList.Count; i++ ) {
			if ( i == 0 ) {
				_before = touchTimeList[i];
				continue;
			}

			touchSpeed += touchTimeList[i] - _before;
			_before = touchTimeList[i];
		}

		// The gaps are summed, then divided by the count rather than the gap count. Times 0, 0.25
		// and 0.5 give 0.5 / 3 ≈ 0.167, which is under 0.2, so the tap counts as fast.
		touchSpeed = touchSpeed / touchTimeList.Count;

		if ( touchSpeed < 0.2f ) {
			isFastTouch = true;
		} else {
			isFastTouch = false;
		}
	}

	public void Touched() {
		TouchTimeAdd();
		CalTouchSpeed();
		onTouched.Invoke();
	}
}
